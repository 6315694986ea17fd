/*
 * Shop screen state: entering plays the music named by the static BGM field, and ScreenBack
 * returns to Home.
 */
using UnityEngine;
using System.Collections;

public class ShopScreen : MonoBehaviour, IState
{
    public static string BGM = "BGM Others 1";
    public void OnEnter(Hashtable parameters)
    {
        Audios.PlayBGM(BGM);
    }

    public void OnExit()
    {

    }

    public void ScreenBack()
    {
        var root = Linker.Get<ScreenRoot>();
        root.ChangeScreen("Home");
    }
}
