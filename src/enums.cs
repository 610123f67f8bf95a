// What each button does, chosen by its btn field in the scene.
public enum Status { select_car, Rate, More, Facebook, Start, Back_Mainmenu, Back_selectlevel, Select_scene, city_envirnment, highway_envirnment, Share }

public enum sPause { Mainmenu, Replay, Pause, Resume, Next, Fire }

public enum Arrow { Next, Back }

public enum Arrows { Next, Back }

// The level picker's page slide: which clip an arrow waits on.
public enum Animation_status { idle, l_animation_in, l_animation_out, r_animation_in, r_animation_out }
