/*
 * Makes the attached UISprite, or the UILabel when there is no sprite, fully opaque each time the
 * object is re-enabled. After half a second it lowers the alpha by 0.05 every frame until the
 * alpha is pinned at zero. The first enable starts no fade, and Activate enables the object and
 * runs OnEnable directly.
 */
using UnityEngine;
using System.Collections;

public class FadeOut : MonoBehaviour {

    bool fade;

    UISprite UI_sprite;
    UILabel UI_label;

    float factor;

    /// <summary>
    /// The first OnEnable only clears this flag and returns, so no fade starts then.
    /// </summary>
    bool isFirstTime = true;

    public FadeOut()
    {
    }

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        if (isFirstTime)
        {
            isFirstTime = false;
            return;
        }

        // Cancels any pending Fade so that re-enabling restarts the half-second wait.
        StopAllCoroutines();
        fade = false;

        UI_sprite = GetComponent<UISprite>();
        UI_label = GetComponent<UILabel>();

        if (UI_sprite)
            UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 1f);
        else
            UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 1f);

        factor = 1f;

        StartCoroutine(Fade());
    }
	
	// Update is called once per frame
	void Update () {
        if (fade)
        {
            factor -= 0.05f;

            if (UI_sprite)
                UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, factor);
            else
                UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, factor);

            // Factor keeps falling every frame (1, 0.95, ... and below zero after about 20
            // frames), so from 0.01 down the alpha is set to 0 instead.
            if (factor <= 0.01)
                if (UI_sprite)
                    UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 0f);
                else
                    UI_label.color = new Color(UI_label.color.r, UI_label.color.g, UI_label.color.b, 0f);
        }
	}

    IEnumerator Fade()
    {
        yield return new WaitForSeconds(0.5f);
        fade = true;
    }

    public void Activate()
    {
        gameObject.SetActive(true);

        OnEnable();
    }

    void FadeIn()
    {
        UI_sprite = GetComponent<UISprite>();
        UI_sprite.color = new Color(UI_sprite.color.r, UI_sprite.color.g, UI_sprite.color.b, 1f);
        factor = 1f;
    }
}
