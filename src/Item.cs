using UnityEngine;


/*
 * Defines a standardised interface for inherited objects. These objects need to be recognised and managed as part of the game. This interface abstracts those operations specific to each item,
 * and provides a standard framework that each item follows.
 * 
 **/
public abstract class Item
{
    /// <summary>
    /// Items are plain objects, not MonoBehaviours, so they are made with new.
    /// </summary>
    public abstract int Price { get; set; }

    public abstract string Name { get; set; }

    public abstract string SpriteName { get; set; }
}
