/*
 * Data types for character skins. Skin stores an id, type and quality. HeadSkin, AreaSkin and
 * PathSkin share the same fields and the same sort order, with default ids of 1000, 2000 and 3000.
 * Their CompareTo lets List.Sort put owned skins first.
 */
using UnityEngine;
using System;
/// <summary>
/// 人物皮肤信息类.
/// </summary>
public class Skin
{
	public int id;
	public SkinType skinType;
	public SkinQuality skinQuality;


	public Skin(int id, SkinType skinType, SkinQuality skinQuality)
	{
		this.id = id;
		this.skinType = skinType;
		this.skinQuality = skinQuality;
	}
}



public class HeadSkin : IComparable<HeadSkin>
{
    public int id;
    public PriceType priceType;
    public float priceValue;
    public bool owned;
    public SkinQuality skinQuality;

    public HeadSkin()
    {
        id = 1000;
        priceType = PriceType.None;
        priceValue = 0;
        owned = false;
        skinQuality = SkinQuality.None;
    }

    public HeadSkin(int id, PriceType priceType, float priceValue, bool owned, SkinQuality skinQuality)
    {
        this.id = id;
        this.priceType = priceType;
        this.priceValue = priceValue;
        this.owned = owned;
        this.skinQuality = skinQuality;
    }

    /// <summary>
    /// Owned skins sort before unowned ones, and within each group lower quality comes first. The
    /// argument must be non-null, since its owned field is read directly.
    /// </summary>
    public int CompareTo(HeadSkin hs)
    {
        if (owned)
        {
            if (hs.owned)
            {
                // Enum subtraction gives the difference of the underlying values: qualities 1 and
                // 3 give -2, so this skin sorts first. Equal qualities give 0, and List.Sort may
                // put such ties in any order.
                return skinQuality - hs.skinQuality;
            }
            else
            {
                // Owned versus unowned decides the order before quality is looked at.
                return -1;
            }
        }
        else
        {
            if (hs.owned)
            {
                return 1;
            }
            else
            {
                return skinQuality - hs.skinQuality;
            }
        }

    }

}


public class AreaSkin : IComparable<AreaSkin>
{
    public int id;
    public PriceType priceType;
    public float priceValue;
    public bool owned;
    public SkinQuality skinQuality;

    public AreaSkin()
    {
        id = 2000;
        priceType = PriceType.None;
        priceValue = 0;
        owned = false;
        skinQuality = SkinQuality.None;
    }

    public AreaSkin(int id, PriceType priceType, float priceValue, bool owned, SkinQuality skinQuality)
    {
        this.id = id;
        this.priceType = priceType;
        this.priceValue = priceValue;
        this.owned = owned;
        this.skinQuality = skinQuality;
    }

    /// <summary>
    /// Same order as HeadSkin: owned first, then ascending quality.
    /// </summary>
    public int CompareTo(AreaSkin other)
    {
        if (owned)
        {
            if (other.owned)
            {
                return skinQuality - other.skinQuality;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (other.owned)
            {
                return 1;
            }
            else
            {
                return skinQuality - other.skinQuality;
            }
        }
    }



}

public class PathSkin : IComparable<PathSkin>
{
    public int id;
    public PriceType priceType;
    public float priceValue;
    public bool owned;
    public SkinQuality skinQuality;

    public PathSkin()
    {
        id = 3000;
        priceType = PriceType.None;
        priceValue = 0;
        owned = false;
        skinQuality = SkinQuality.None;
    }

    public PathSkin(int id, PriceType priceType, float priceValue, bool owned, SkinQuality skinQuality)
    {
        this.id = id;
        this.priceType = priceType;
        this.priceValue = priceValue;
        this.owned = owned;
        this.skinQuality = skinQuality;
    }

    /// <summary>
    /// Same order as HeadSkin: owned first, then ascending quality.
    /// </summary>
    public int CompareTo(PathSkin other)
    {
        if (owned)
        {
            if (other.owned)
            {
                return skinQuality - other.skinQuality;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (other.owned)
            {
                return 1;
            }
            else
            {
                return skinQuality - other.skinQuality;
            }
        }
    }
}
