/*
 * Holds the array of item effect getters; its Initialize runs no code.
 */
using UnityEngine;

public class ItemEffectGettersController : Controller
{
    public ItemEffectGetter[] ItemEffectGetters;

    public override void Initialize()
    {

    }
}
