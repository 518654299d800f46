/*
 * A Boss subclass whose empty hooks add nothing to the inherited behaviour.
 */
using UnityEngine;

public class Boss_Frieza : Boss {
    public override void _Awake()
    {
    }

    public override void _Start()
    {
    }

    public override void _Update()
    {
    }
}
