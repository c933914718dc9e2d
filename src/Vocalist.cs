/*
 * Vocalist adds nothing to Clicker and uses its click and drag handling unchanged.
 */
using UnityEngine;

public class Vocalist : Clicker
{
   
}
