/*
 * Displays an integer with one UISprite per decimal digit, index 0 holding the units digit.
 * Refresh picks the smallest digit count that fits both the value and the array, then names each
 * sprite after its digit. DisplayValid then enables those sprites and, when hiding is on,
 * repositions them around an anchor taken once from the editor layout. Higher sprites get the
 * zero-digit name and, with hiding on, are disabled slightly later through Invoke. A value too
 * large for the array is only reported as an error.
 */
using UnityEngine;

[AddComponentMenu("Tools/NumberSprite")]
public class NumberSprite : MonoBehaviour
{
    public enum enum_pivot
    {
        left = 0,
        right = 1,
        center = 2
    }

    /// <summary>
    /// Digit sprites ordered from the units digit upward; Refresh needs at least one and fills at
    /// most nine.
    /// </summary>
    public UISprite[] guisv_sprites;
    /// <summary>
    /// When true, sprites beyond the value's digit count are disabled and the used ones are packed
    /// around the anchor; when false, positions stay as placed and unused leading digits show zero.
    /// </summary>
    public bool gbv_hideInvalid;
    /// <summary>
    /// Chooses which end stays fixed when the digit count changes.
    /// </summary>
    public enum_pivot pivot;
    /// <summary>
    /// Horizontal gap between digit centres; 0 means it is taken from sprite 0's x scale on first
    /// initialisation.
    /// </summary>
    public float lfv_distance;
    /// <summary>
    /// Prefix of the atlas sprite names; digit d uses this prefix followed by d.
    /// </summary>
    public string gstrv_name = string.Empty;

    /// <summary>
    /// Reference point for digit placement, captured before any sprite is moved.
    /// </summary>
    private Vector3 lvv_anchor = Vector3.zero;
    private bool lbv_anchorInit;

    void Start()
    {
        InitLvv_anchor();
    }

    /// <summary>
    /// Runs its body only once, from Start or from the first Refresh, whichever comes first. It
    /// must read positions before DisplayValid moves any sprite, because later reads would see the
    /// packed layout rather than the editor one.
    /// </summary>
    void InitLvv_anchor()
    {
        if (lbv_anchorInit)
        {
            return;
        }
        lbv_anchorInit = true;
        switch (pivot)
        {
            case enum_pivot.left:
                // The left pivot pins the last sprite's position, so the leading digit stays put
                // and numbers grow to the right.
                lvv_anchor = guisv_sprites[guisv_sprites.Length - 1].transform.localPosition;
                break;
            case enum_pivot.right:
                // The right pivot pins sprite 0, the units digit, so numbers grow to the left.
                lvv_anchor = guisv_sprites[0].transform.localPosition;
                break;
            case enum_pivot.center:
                if (guisv_sprites.Length > 1)
                {
                    // Midpoint between sprite 0 and the last sprite: with x values 60 and -60 the
                    // anchor x is 60 - 120 * 0.5 = 0; y and z come from sprite 0.
                    lvv_anchor =
                        new Vector3(guisv_sprites[0].transform.localPosition.x -
                            (guisv_sprites[0].transform.localPosition.x - guisv_sprites[guisv_sprites.Length - 1].transform.localPosition.x) *
                            0.5f,
                            guisv_sprites[0].transform.localPosition.y,
                            guisv_sprites[0].transform.localPosition.z);
                }
                else
                {
                    lvv_anchor = guisv_sprites[0].transform.localPosition;
                }
                break;

        }

        // Only a zero value is replaced; a negative distance is kept and reverses the layout
        // direction in DisplayValid.
        if (lfv_distance == 0.0f)
        {
            lfv_distance = guisv_sprites[0].transform.localScale.x;
        }
    }

    /// <summary>
    /// Maps a digit to its sprite name; any value outside 0 to 9, including a negative number
    /// passed to Refresh, gets the zero sprite.
    /// </summary>
    string GetName(int val)
    {
        // An empty prefix only logs a warning, and the bare digit is still returned.
        if (gstrv_name == string.Empty)
        {
            Debug.LogWarning("gstrv_name is null");
        }

        switch (val)
        {
            case 0:
                return gstrv_name + "0";
            case 1:
                return gstrv_name + "1";
            case 2:
                return gstrv_name + "2";
            case 3:
                return gstrv_name + "3";
            case 4:
                return gstrv_name + "4";
            case 5:
                return gstrv_name + "5";
            case 6:
                return gstrv_name + "6";
            case 7:
                return gstrv_name + "7";
            case 8:
                return gstrv_name + "8";
            case 9:
                return gstrv_name + "9";
            default:
                return gstrv_name + "0";
        }
    }

    //unit = bit 个
    //decade = ten 十
    //hundreds = one hundred 百
    //kilobit = thousand 千
    //myriabit = ten thousand 万
    //lakh = one hundred thousand 十万
    //million = one million 百万
    //tenmillion = ten million 千万
    //hundredmillion = one hundred million 亿
    void HideUnit()
    {
        // Each Hide method disables one fixed index, skipping the slot if it holds no sprite or a
        // destroyed one.
        if (guisv_sprites[0])
        {
            guisv_sprites[0].enabled = false;
        }
    }
    void HideDecade()
    {
        if (guisv_sprites[1])
        {
            guisv_sprites[1].enabled = false;
        }
    }
    void HideHundreds()
    {
        if (guisv_sprites[2])
        {
            guisv_sprites[2].enabled = false;
        }
    }
    void HideKilobit()
    {
        if (guisv_sprites[3])
        {
            guisv_sprites[3].enabled = false;
        }
    }

    void HideMyriabit()
    {
        if (guisv_sprites[4])
        {
            guisv_sprites[4].enabled = false;
        }
    }
    void HideLakh()
    {
        if (guisv_sprites[5])
        {
            guisv_sprites[5].enabled = false;
        }
    }
    void HideMillion()
    {
        if (guisv_sprites[6])
        {
            guisv_sprites[6].enabled = false;
        }
    }

    void HideTenMillion()
    {
        if (guisv_sprites[7])
        {
            guisv_sprites[7].enabled = false;
        }
    }

    void HideHundredMillion()
    {
        if (guisv_sprites[8])
        {
            guisv_sprites[8].enabled = false;
        }
    }

    /// <summary>
    /// Schedules the Hide method for one index after 0.01 s rather than hiding now. Only indices 1
    /// to 8 are handled, so 0 and anything above 8 are ignored. Refresh's CancelInvoke drops any of
    /// these calls still pending.
    /// </summary>
    void HideTagert(int val)
    {
        switch (val)
        {
            case 1:
                Invoke("HideDecade",0.01f);
                break;
            case 2:
                Invoke("HideHundreds", 0.01f);
                break;
            case 3:
                Invoke("HideKilobit", 0.01f);
                break;
            case 4:
                Invoke("HideMyriabit", 0.01f);
                break;
            case 5:
                Invoke("HideLakh", 0.01f);
                break;
            case 6:
                Invoke("HideMillion", 0.01f);
                break;
            case 7:
                Invoke("HideTenMillion", 0.01f);
                break;
            case 8:
                Invoke("HideHundredMillion", 0.01f);
                break;
        }
    }

    /// <summary>
    /// With hiding enabled, schedules hiding for every sprite from index val to the end of the
    /// array; only val 1 to 8 are handled, and other values do nothing. Example: 4 sprites and val
    /// 2 schedule indices 2 and 3.
    /// </summary>
    void HideInvalid(int val)
    {
        if (gbv_hideInvalid)
        {
            switch (val)
            {
                case 1:
                    if (guisv_sprites.Length > 1)
                    {
                        for (int i = 1; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 2:
                    if (guisv_sprites.Length > 2)
                    {
                        for (int i = 2; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 3:
                    if (guisv_sprites.Length > 3)
                    {
                        for (int i = 3; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 4:
                    if (guisv_sprites.Length > 4)
                    {
                        for (int i = 4; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 5:
                    if (guisv_sprites.Length > 5)
                    {
                        for (int i = 5; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 6:
                    if (guisv_sprites.Length > 6)
                    {
                        for (int i = 6; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 7:
                    if (guisv_sprites.Length > 7)
                    {
                        for (int i = 7; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                case 8:
                    if (guisv_sprites.Length > 8)
                    {
                        for (int i = 8; i < guisv_sprites.Length; i++)
                        {
                            HideTagert(i);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Names every sprite from index val upward as the zero digit, whether or not hiding is on.
    /// With hiding off and four sprites, Refresh(42) therefore shows 0042; with hiding on, those
    /// zeros are disabled shortly after.
    /// </summary>
    public void ResetInvalid(int val)
    {
        switch (val)
        {
            case 1:
                if (guisv_sprites.Length > 1)
                {
                    for (int i = 1; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }

                }
                break;
            case 2:
                if (guisv_sprites.Length > 2)
                {
                    for (int i = 2; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
            case 3:
                if (guisv_sprites.Length > 3)
                {
                    for (int i = 3; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
            case 4:
                if (guisv_sprites.Length > 4)
                {
                    for (int i = 4; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
            case 5:
                if (guisv_sprites.Length > 5)
                {
                    for (int i = 5; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
            case 6:
                if (guisv_sprites.Length > 6)
                {
                    for (int i = 6; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
            case 7:
                if (guisv_sprites.Length > 7)
                {
                    for (int i = 7; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
            case 8:
                if (guisv_sprites.Length > 8)
                {
                    for (int i = 8; i < guisv_sprites.Length; i++)
                    {
                        guisv_sprites[i].spriteName = GetName(0);

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Enables sprites 0 to val - 1, where val is the digit count; sprites are moved only when
    /// hiding is on, so with hiding off the editor positions stay.
    /// </summary>
    void DisplayValid(int val)
    {
        for (int i = 0; i < val; i++)
        {
            if (gbv_hideInvalid)
            {
                switch (pivot)
                {
                    case enum_pivot.left:
                        // Sprite i sits (val - 1 - i) gaps right of the anchor: for 3 digits and a
                        // gap of 20, sprites 2, 1 and 0 land at anchor x + 0, + 20 and + 40.
                        guisv_sprites[i].transform.localPosition =
                            new Vector3(lvv_anchor.x +
                                (val - 1 - i) *
                                lfv_distance,
                                    lvv_anchor.y,
                                    lvv_anchor.z);
                        break;
                    case enum_pivot.right:
                        // Sprite i sits i gaps left of the anchor, so the units digit never moves:
                        // 3 digits with gap 20 put sprites 0, 1 and 2 at x + 0, - 20 and - 40.
                        guisv_sprites[i].transform.localPosition =
                            new Vector3(lvv_anchor.x + -lfv_distance * (i),
                                    lvv_anchor.y,
                                    lvv_anchor.z);
                        break;
                    case enum_pivot.center:
                        // Here val is the digit count, at most 9, so val.ToString().Length is 1
                        // and integer division makes the bound 0; the else branch below positions
                        // every digit.
                        if (i < val.ToString().Length / 2)
                        {
                            guisv_sprites[i].transform.localPosition =
                            new Vector3(lvv_anchor.x +
                                (val - 1 - i) *
                                lfv_distance,
                                    lvv_anchor.y,
                                    lvv_anchor.z);
                        }
                        else
                        {
                            // Sprite i goes (i - floor(val / 2)) gaps left of the anchor. For 3
                            // digits and gap 20, sprite 0 lands at +20, sprite 1 at 0 and sprite 2
                            // at -20; for 2 digits, sprites 0 and 1 land at +20 and 0.
                            guisv_sprites[i].transform.localPosition =
                            new Vector3(lvv_anchor.x -
                                lfv_distance *
                                (i - Mathf.Floor(val * 0.5f)),
                                    lvv_anchor.y,
                                    lvv_anchor.z);

                        }
                        break;
                }


            }

            // Enabling happens whether or not hiding is on, so a digit disabled after an earlier
            // value with fewer digits comes back.
            guisv_sprites[i].enabled = true;
        }
    }

    /// <summary>
    /// Each branch requires both that val fits in n digits and that the array has at least n
    /// sprites, testing n from 1 to 9 in turn. The first match writes the digits, highest at index
    /// n - 1, then lays out, hides and resets the rest.
    /// </summary>
    public void Refresh(int val)
    {
        // Cancels hides still pending from an earlier Refresh: without this, Refresh(5) followed
        // at once by Refresh(42) would let the queued hide of index 1 switch off the tens digit of
        // 42.
        CancelInvoke();
        // Ensures the anchor and gap exist even when Refresh runs before Start.
        InitLvv_anchor();

        if (val < 10 && guisv_sprites.Length >= 1)
        {
            // Single-digit case, which every negative value also takes because all are below 10.
            guisv_sprites[0].spriteName = GetName(val );
            DisplayValid(1);
            HideInvalid(1);
            ResetInvalid(1);
        }
        else if (val < 100 && guisv_sprites.Length >= 2)
        {
            guisv_sprites[1].spriteName = GetName(val / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(2);

            HideInvalid(2);
            ResetInvalid(2);
        }
        else if (val < 1000 && guisv_sprites.Length >= 3)
        {
            // Digits come from division and remainder: for 507, val / 100 is 5, val % 100 / 10 is
            // 0 and val % 10 is 7.
            guisv_sprites[2].spriteName = GetName(val / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(3);

            HideInvalid(3);
            ResetInvalid(3);
        }
        else if (val < 10000 && guisv_sprites.Length >= 4)
        {
            guisv_sprites[3].spriteName = GetName(val / 1000);
            guisv_sprites[2].spriteName = GetName(val % 1000 / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(4);

            HideInvalid(4);
            ResetInvalid(4);
        }
        else if (val < 100000 && guisv_sprites.Length >= 5)
        {
            guisv_sprites[4].spriteName = GetName(val / 10000);
            guisv_sprites[3].spriteName = GetName(val % 10000 / 1000);
            guisv_sprites[2].spriteName = GetName(val % 1000 / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(5);

            HideInvalid(5);
            ResetInvalid(5);
        }
        else if (val < 1000000 && guisv_sprites.Length >= 6)
        {
            guisv_sprites[5].spriteName = GetName(val / 100000);
            guisv_sprites[4].spriteName = GetName(val % 100000 / 10000);
            guisv_sprites[3].spriteName = GetName(val % 10000 / 1000);
            guisv_sprites[2].spriteName = GetName(val % 1000 / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(6);

            HideInvalid(6);
            ResetInvalid(6);
        }
        else if (val < 10000000 && guisv_sprites.Length >= 7)
        {
            guisv_sprites[6].spriteName = GetName(val / 1000000);
            guisv_sprites[5].spriteName = GetName(val % 1000000 / 100000);
            guisv_sprites[4].spriteName = GetName(val % 100000 / 10000);
            guisv_sprites[3].spriteName = GetName(val % 10000 / 1000);
            guisv_sprites[2].spriteName = GetName(val % 1000 / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(7);

            HideInvalid(7);
            ResetInvalid(7);
        }
        else if (val < 100000000 && guisv_sprites.Length >= 8)
        {
            guisv_sprites[7].spriteName = GetName(val / 10000000);
            guisv_sprites[6].spriteName = GetName(val % 10000000 / 1000000);
            guisv_sprites[5].spriteName = GetName(val % 1000000 / 100000);
            guisv_sprites[4].spriteName = GetName(val % 100000 / 10000);
            guisv_sprites[3].spriteName = GetName(val % 10000 / 1000);
            guisv_sprites[2].spriteName = GetName(val % 1000 / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            DisplayValid(8);

            HideInvalid(8);
            ResetInvalid(8);
        }
        else if (val < 1000000000 && guisv_sprites.Length >= 9)
        {
            guisv_sprites[8].spriteName = GetName(val / 100000000);
            guisv_sprites[7].spriteName = GetName(val % 100000000 / 10000000);
            guisv_sprites[6].spriteName = GetName(val % 10000000 / 1000000);
            guisv_sprites[5].spriteName = GetName(val % 1000000 / 100000);
            guisv_sprites[4].spriteName = GetName(val % 100000 / 10000);
            guisv_sprites[3].spriteName = GetName(val % 10000 / 1000);
            guisv_sprites[2].spriteName = GetName(val % 1000 / 100);
            guisv_sprites[1].spriteName = GetName(val % 100 / 10);
            guisv_sprites[0].spriteName = GetName(val % 10);
            // The nine-digit branch only names and enables sprites; it calls neither HideInvalid
            // nor ResetInvalid, so sprites above index 8 keep their last names and state.
            DisplayValid(9);

        }
        else
        {
            // Reached when val has more digits than the array holds, such as 150 with two sprites,
            // or when val reaches 1,000,000,000; nothing is renamed, but the sprites are still
            // resized below.
            Debug.LogError(transform.name + " is Subscript out of range");
        }

        // Every sprite, hidden or not, is resized to its current atlas sprite after renaming.
        for (int j = 0; j < guisv_sprites.Length; j++)
        {
            guisv_sprites[j].MakePixelPerfect();
        }
    }
}
