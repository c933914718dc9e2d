/*
 * Adds nothing to the melee default action it inherits from.
 */
using UnityEngine;

public class LeizerFirstFormDefaultAction : MeleeDefaultAction
{
}
