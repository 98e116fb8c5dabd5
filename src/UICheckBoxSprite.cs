/*
 * Shows the check sprite while the pointer is over an unchecked checkbox and hides it again when
 * the pointer leaves; checked boxes are left as they are. Requires a UICheckbox on the same
 * object.
 */
using UnityEngine;

public class UICheckBoxSprite : MonoBehaviour
{
    private bool IsInit = false;
    private UISprite sprite;
    private UICheckbox checkbox;
    private void Init()
    {
        if (!IsInit)
        {
            checkbox = gameObject.GetComponent<UICheckbox>();
            sprite = checkbox.checkSprite;
            IsInit = true;
        }
    }

    void OnHover(bool isOver)
    {
        Init();

        if (sprite != null && !checkbox.isChecked)
        {
            sprite.alpha = isOver ? 1 : 0;
        }
    }
}
