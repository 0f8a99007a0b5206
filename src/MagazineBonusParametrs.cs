/*
 * Holds one bonus's increase per step, base price and step cap, as read by
 * SubMagazinePlayerAbilityController.
 */
using UnityEngine;

public class MagazineBonusParametrs : MonoBehaviour 
{
    public int increase;
    public int price;
    public int steps;

    public MagazineBonusParametrs(int increase, int price, int steps)
    {
        this.increase = increase;
        this.price = price;
        this.steps = steps;
    }
}
