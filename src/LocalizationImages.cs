/*
 * Rewrites the sprite names of the NGUI widget on its object once at Start, passing each name
 * through adjustName and then getFullName. Start handles only the first component it finds,
 * checking UISprite, then UIImageButton, then UIButton. Both name functions currently return their
 * input unchanged, so each name is written back as it was.
 */
using UnityEngine;

public class LocalizationImages : MonoBehaviour {

    /// <summary>
    /// Passed to updateSprite from Start, so an attached sprite is resized to pixel size unless
    /// this is cleared.
    /// </summary>
    public bool _updateSize = true;

    void Start()
    {
        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite)
        {
            updateSprite(sprite, _updateSize);
            return;
        }

        UIImageButton imagebutton = gameObject.GetComponent<UIImageButton>();
        if (imagebutton)
        {
            updateImageButton(imagebutton);
            return;
        }

        UIButton button = gameObject.GetComponent<UIButton>();
        if (button)
        {
            updateButton(button);
            return;
        }
    }

    public void updateSprite(UISprite sprite, bool updateSize = false)
    {
        if (!sprite)
        {
            return;
        }
        string sprite_name = sprite.spriteName;
        sprite_name = getFullName(adjustName(sprite_name));
        
        sprite.spriteName = sprite_name;
        // localScale is saved before MakePixelPerfect and restored after it, so only the sprite's
        // dimensions follow the new image while any scale set in the scene stays.
        Vector3 localScale = sprite.transform.localScale;
        if (updateSize)
        {
            sprite.MakePixelPerfect();
        }
        sprite.transform.localScale = localScale;
    }

    void updateImageButton(UIImageButton imagebutton)
    {
        if (!imagebutton)
        {
            return;
        }
        string normal = imagebutton.normalSprite;
        string hover = imagebutton.hoverSprite;
        string pressed = imagebutton.pressedSprite;
        string disabled = imagebutton.disabledSprite;

        normal = getFullName(adjustName(normal));
        hover = getFullName(adjustName(hover));
        pressed = getFullName(adjustName(pressed));
        disabled = getFullName(adjustName(disabled));

        imagebutton.normalSprite = normal;
        imagebutton.hoverSprite = hover;
        imagebutton.pressedSprite = pressed;
        imagebutton.disabledSprite = disabled;
        // The target sprite is refreshed right away with the sprite that matches the button's
        // current enabled state.
        if (imagebutton.isEnabled)
        {
            imagebutton.target.spriteName = imagebutton.normalSprite;
        }
        else
        {
            imagebutton.target.spriteName = imagebutton.disabledSprite;
        }
    }

    /// <summary>
    /// Only the normal sprite is rewritten; the hover, pressed and disabled names stay as set.
    /// </summary>
    void updateButton(UIButton button)
    {
        if (!button)
        {
            return;
        }
        string normal = button.normalSprite;

        normal = getFullName(adjustName(normal));
        button.normalSprite = normal;
    }

    string adjustName(string name)
    {
        return name;
    }

    string getFullName(string name)
    {
        return name;
    }

}
