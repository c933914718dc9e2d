/*
 * Uses SteveAokiDjSkill unchanged: every enemy takes damage scaled by power and level.
 */
using UnityEngine;

public class LeizerDjSkill : SteveAokiDjSkill
{
}
