/*
 * Fades four texts and a sprite in or out together. set_alpha picks the direction, and each Update
 * while changing moves alpha by 0.01 * speed until it passes 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Set_Text_Alpha : MonoBehaviour
{
    public float            alpha;
    public int              speed;
    public UnityEngine.UI.Text[] childs;
    public SpriteRenderer   piece;
    public bool             changing = false;
    public bool             mode = false;

    private void Update()
    {
        if (changing)
            Change_alpha(mode);
    }

    public void set_alpha(bool alpha_stat)
    {
        this.changing = true;
        this.mode = alpha_stat;
    }
    void    Change_alpha(bool appears)
    {
        if (appears)
        {
            // alpha is not clamped: with speed 3, starting from 0, it climbs 0.03 a frame and
            // stops at 1.02.
            if (alpha < 1)
                alpha += 0.01f * speed;
            else
                changing = false;
        }
        else if (!appears)
        {
            if (alpha > 0)
                alpha -= 0.01f * speed;
            else
                changing = false;
        }
        // childs needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            childs[i].color = new Color(childs[i].color.r, childs[i].color.g, childs[i].color.b, alpha);
        }
        piece.color = new Color(piece.color.r, piece.color.g, piece.color.b, alpha);
    }
}
