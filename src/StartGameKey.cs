/*
 * Hides the mouse cursor and loads the scene named by levelToLoad on the first frame any key or
 * button goes down.
 */
using System;

[System.Serializable]
public class StartGameKey : UnityEngine.MonoBehaviour
{
    public System.String levelToLoad;

    public virtual void Start()
    {
        UnityEngine.Screen.showCursor = false;
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.anyKeyDown)
        {
            UnityEngine.Application.LoadLevel(this.levelToLoad);
        }
    }
}
