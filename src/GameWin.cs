/*
 * Win-screen logic that spawns the houseadpop resource on the twentieth Update call, then on a
 * click over Playagain destroys that ad, plays the clip if sound is on, and loads scene 0 after
 * half a second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameWin : MonoBehaviour
{
    public GUITexture Playagain;
    public AudioClip audio_clip;
    public int tim;

    public virtual void Start() { }

    public virtual void Update()
    {
        tim += 1;
        // An equality test, so the ad spawns only once, since tim keeps increasing.
        if (tim == 20)
        {
            UnityEngine.Object.Instantiate(Resources.Load("houseadpop"));
        }
        if (Input.GetMouseButtonDown(0) && Playagain.HitTest(Input.mousePosition))
        {
            UnityEngine.Object.Destroy(GameObject.Find("houseadpop(Clone)"));
            if (LevelSelectionManager.sound)
                audio.PlayOneShot(audio_clip);
            StartCoroutine(LoadGamePlay(0.5f));
        }
    }

    public virtual IEnumerator LoadGamePlay(float time)
    {
        yield return new WaitForSeconds(time);
        Application.LoadLevel(0);
    }
}
