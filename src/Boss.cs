/*
 * A concrete boss with empty hooks, so GM_Boss supplies all its behaviour.
 */
using UnityEngine;

public class Boss : GM_Boss {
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
