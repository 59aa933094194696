/*
 * Holds a health kit's count, price, name, pack count and sprite name, all set by the constructor
 * and read or changed through properties, with Price, Name and SpriteName filling the abstract
 * members of Item.
 */
using UnityEngine;


/*
 * Health kit's instance of the item interface.
 */
public class HealthKit : Item
{

    private int Count;
    int price;
    string name;
    private int packCount;
    string spriteName;

    public HealthKit(int count, int price_, string name_, int packCount_, string spriteName_)
    {
        this.Count = count;
        this.price = price_;
        this.name = name_;
        this.packCount = packCount_;
        this.spriteName = spriteName_;
    }


    void Start()
    {

    }

    void Update()
    {

    }


    /// <summary>
    /// Exposes the kit count kept in Count; the setter stores any value unchecked, including
    /// negatives.
    /// </summary>
    public int HealthKitCount
    {
        get { return Count; }
        set { Count = value; }
    }

    public override int Price 
    {
        get { return price; }
        set { price = value; }
    }

    public override string Name
    {
        get { return name; }
        set { name = value; }
    }

    public int PackCount
    {
        get { return packCount; }
        set { packCount = value; }
    }

    public override string SpriteName
    {
        get { return spriteName; }
        set { spriteName = value; }
    }
}
