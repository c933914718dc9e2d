/*
 * An empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class DamagingPlayerSkill : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
