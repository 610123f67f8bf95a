// Stand-in of the ad and share service: the menu's Share button messages share_data to the object named
// ad_sharedata. It reaches no service and only writes that a share was asked for.
using UnityEngine;

public class ad_sharedata : MonoBehaviour
{
    void share_data()
    {
        Engine.say("share asked");
    }
}
