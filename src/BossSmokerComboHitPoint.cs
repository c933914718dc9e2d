/*
 * MonoBehaviour whose Start and Update hooks contain no statements.
 */
using UnityEngine;

public class BossSmokerComboHitPoint : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
