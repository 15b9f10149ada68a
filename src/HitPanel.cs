/*
 * Shows hit feedback on a UI panel: each Hit slows the player, makes the border fully opaque and
 * adds a splat image cloned from a prefab with a random sprite. While the player is neither
 * inspecting nor paused, HitPanel.Update fades the border and ticks every splat. A splat whose
 * alpha falls below zero asks the panel to drop it, and the panel destroys and removes it after
 * the tick loop, because changing the list inside that foreach would throw. When the panel alpha
 * reaches zero, Reset clears the slow, restores health and deactivates the panel. Start must run
 * before any splat is made, since splats read basePos and downPos.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class Splat
{
    public Image imgSplat;
    public Sprite sprite;
    RectTransform imgRect;
    HitPanel panel;
    public float stretch = 2;
    public float drip = .5f;
    public float splatalpha = 1;

    public Splat(HitPanel p, Sprite newSprite, Image newSplatImg)
    {
        panel = p;
        imgSplat = newSplatImg;
        sprite = newSprite;
        imgRect = imgSplat.GetComponent<RectTransform>();
        stretch = 2;
        drip = .5f;
        splatalpha = 1;
        imgSplat.overrideSprite = sprite;
        imgRect.position = panel.basePos;
        imgRect.localScale = new Vector3(1, 1, 1);
        imgSplat.color = new Color(imgSplat.color.r, imgSplat.color.g, imgSplat.color.b, 1f);
    }

    public void Update()
    {
        // At 0.125 per second a splat lives about 8 seconds from alpha 1, while its drawn alpha
        // stays 0.2 higher, capped at 1.
        splatalpha -= Time.deltaTime * .125f;
        float dripalpha = splatalpha + .2f;
        if (dripalpha > 1f)
        {
            dripalpha = 1f;
        }
        imgSplat.color = Color.Lerp(imgSplat.color, new Color(imgSplat.color.r, imgSplat.color.g, imgSplat.color.b, dripalpha), Time.deltaTime);
        imgSplat.transform.localScale = Vector3.Lerp(imgSplat.transform.localScale, new Vector3(1, stretch, 1), Time.deltaTime);
        // Lerping by deltaTime times drip covers a fraction of the remaining distance each frame,
        // so the drip slows as it nears downPos.
        imgRect.position = Vector3.Lerp(imgRect.position, panel.downPos, Time.deltaTime * drip);
        if (splatalpha < 0f)
        {
            panel.DropSplat(this);
        }
    }
}

public class HitPanel : MonoBehaviour
{

    public Image panelBorderImg;
    public Image hitSplatImgPrefab;
    public Sprite[] hitSplatSprites;
    public Player player;
    [SerializeField]
    public List<Splat> hitSplats = new List<Splat>();
    List<Splat> dropSplats = new List<Splat>();
    public Vector3 downPos;
    public Vector3 basePos;
    RectTransform imgRect;
    float alpha = 1;

    // Use this for initialization
    void Start()
    {
        imgRect = hitSplatImgPrefab.GetComponent<RectTransform>();
        basePos = imgRect.position;
        // Uses integer division, so a 1080 pixel screen gives 1080 / 3 * 2 = 720 pixels below the
        // prefab.
        downPos = imgRect.position + new Vector3(0, -((Screen.height / 3) * 2), 0);
    }

    public void Hit(Zombie zombie)
    {
        player._slowed = true;
        alpha = 1;
        panelBorderImg.color = new Color(panelBorderImg.color.r, panelBorderImg.color.g, panelBorderImg.color.b, 1);
        hitSplats.Add(NewHitSplat(zombie));
    }

    public void DropSplat(Splat splat)
    {
        dropSplats.Add(splat);
    }

    Splat NewHitSplat(Zombie zombie)
    {
        Sprite s = RandomHitSprite();
        Image Img = Instantiate(hitSplatImgPrefab) as Image;
        Img.transform.SetParent(transform, false);
        Img.sprite = s;
        return new Splat(this, s, Img);
    }

    Sprite RandomHitSprite()
    {
        int i = Random.Range(0, hitSplatSprites.Length);
        return hitSplatSprites[i];
    }

    // Update is called once per frame
    void Update()
    {
        if (!player._inspecting && !player.game._pause)
        {
            // At 0.3 per second a hit resets after about 3.3 unpaused seconds, and the border
            // stays fully opaque until alpha drops below 0.5.
            alpha -= Time.deltaTime * .3f;
            if (alpha < 0)
            {
                alpha = 0;
            }
            float borderAlpha = alpha + .5f;
            if (borderAlpha > 1)
            {
                borderAlpha = 1;
            }
            panelBorderImg.color = ChangeAlpha(panelBorderImg.color, borderAlpha);

            foreach (Splat currSplat in hitSplats)
            {
                if (currSplat != null)
                {
                    currSplat.Update();
                }
            }

            foreach (Splat currSplat in dropSplats)
            {
                Destroy(currSplat.imgSplat.gameObject);
                hitSplats.Remove(currSplat);
            }
            dropSplats.Clear();

            // Exact equality works because the clamp above sets alpha to exactly 0.
            if (alpha == 0)
            {
                Reset();
            }
        }
    }

    public Color ChangeAlpha(Color color, float a)
    {
        Color tcolor = color;
        tcolor.a = a;
        // Lerping by deltaTime eases the alpha toward the target over several frames instead of
        // setting it at once.
        tcolor = Color.Lerp(color, tcolor, Time.deltaTime);
        return tcolor;
    }

    public void Reset()
    {
        player._slowed = false;
        alpha = 1;
        if (imgRect != null)
        {
            imgRect.position = basePos;
        }
        player.Healthy();
        gameObject.SetActive(false);
    }
}
