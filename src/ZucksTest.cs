/*
 * Sample screen that logs the interstitial's three events. Its buttons show or hide every listed
 * banner, show the interstitial, or show it and after one second either hide it or load the next
 * scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZucksTest : MonoBehaviour {

    [SerializeField]
    private ZucksInterstitial interstitial;

    [SerializeField]
    private ZucksBanner[] banners;

    private void Start () {

        interstitial.ShowEvent += delegate(object sender, EventArgs e) { Debug.Log ("ShowEvent"); };
        interstitial.TapEvent += delegate(object sender, EventArgs e) { Debug.Log ("TapEvent"); };
        interstitial.CloseEvent += delegate(object sender, EventArgs e) { Debug.Log ("CloseEvent"); };

    }

    private IEnumerator Hide () {

        interstitial.Show();
        yield return new WaitForSeconds(1.0f);
        interstitial.Hide();
    }

    private IEnumerator Next () {

        interstitial.Show();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("ZucksSampleNext");
    }

    private void OnGUI () {

        // Rects are x, y, width, height in pixels: the banner buttons sit at y 100 and the
        // interstitial buttons at y 150, spaced 210 apart.
        if(GUI.Button(new Rect(0f, 100f, 200f, 50f), "Show")) {
            foreach(var banner in banners) {
                banner.Show();
            }
        }
        if(GUI.Button(new Rect(210f, 100f, 200f, 50f), "Hide")) {
            foreach(var banner in banners) {
                banner.Hide();
            }
        }
        if(GUI.Button(new Rect(0f, 150f, 200f, 50f), "IShow")) {
            interstitial.Show();
        }
        if(GUI.Button(new Rect(210f, 150f, 200f, 50f), "IHide")) {
            // The coroutine is started by name, so the string must match the method names Hide and
            // Next.
            StartCoroutine("Hide");
        }
        if(GUI.Button(new Rect(420f, 150f, 200f, 50f), "INext")) {
            StartCoroutine("Next");
        }
    }
}
