/*
 * A battle character that only uses the shared BattleCharacter behaviour.
 */
using UnityEngine;

public class Motorbike : BattleCharacter
{

}
