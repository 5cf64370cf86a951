/*
 * Plays the level-1 story by sliding the Story rectangle through three positions on a chain of
 * Invokes, 5 s, then 7 s, then 5 s apart. Each step clears the previous flag, so Update eases
 * toward the next offsets.
 */
using UnityEngine;

public class StoryBoard : MonoBehaviour
{
    public RectTransform Story;
    bool scrollPart2;
    bool scrollPart3;
    bool scrollPart4;

    // Use this for initialization
    void Start()
    {
        // Destroy takes effect at the end of the frame, so the return keeps the code below from
        // running.
        if (Variables.current_level > 1)
        {
            Destroy(gameObject);
            return;
        }

        // Invoke counts scaled time, so the scale is set to 1 or the chain would never start.
        Time.timeScale = 1f;
        Invoke("ScrollPart2", 5f);
    }

    void Update()
    {
        if (scrollPart2)
        {
            // Lerp with Time.deltaTime * 3 covers a fraction of the remaining gap each frame,
            // about 5% at 60 fps, so the slide slows as it nears its target.
            Story.offsetMin = Vector2.Lerp(Story.offsetMin, new Vector2(-1020, 0), Time.deltaTime * 3f);
            Story.offsetMax = Vector2.Lerp(Story.offsetMax, new Vector2(2038, 0), Time.deltaTime * 3f);
        }
        else if (scrollPart3)
        {
            Story.offsetMin = Vector2.Lerp(Story.offsetMin, new Vector2(-2038, 0), Time.deltaTime * 3f);
            Story.offsetMax = Vector2.Lerp(Story.offsetMax, new Vector2(1020, 0), Time.deltaTime * 3f);
        }
        else if (scrollPart4)
        {
            Story.offsetMin = Vector2.Lerp(Story.offsetMin, new Vector2(-3056, 0), Time.deltaTime * 3f);
            Story.offsetMax = Vector2.Lerp(Story.offsetMax, new Vector2(0, 0), Time.deltaTime * 3f);
        }
    }

    void ScrollPart2()
    {
        scrollPart2 = true;
        Invoke("ScrollPart3", 7f);
    }

    void ScrollPart3()
    {
        scrollPart2 = false;
        scrollPart3 = true;
        Invoke("ScrollPart4", 5f);
    }

    void ScrollPart4()
    {
        scrollPart3 = false;
        scrollPart4 = true;
    }

    public void OnCancelBtn()
    {
        Destroy(gameObject);
    }
}
