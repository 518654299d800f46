/*
 * Spawns pooled particle prefabs, chosen by index into particle_action, at a transform's position,
 * either exactly or shifted randomly within a 0.2 radius. Start sets ins.
 */
using UnityEngine;

public class GM_Particle : MonoBehaviour
{
    public GameObject[] particle_action;
    public static GM_Particle ins;
    void Start()
    {
        ins = this;
    }

    public void showParticle(int stt, Transform trans)
    {
        SmartPool.Spawn(particle_action[stt], trans.position, Quaternion.identity);
    }

    public void randomParticle(int stt, Transform trans)
    {
        Vector2 offset = Random.insideUnitCircle *0.2f;
        SmartPool.Spawn(particle_action[stt], trans.position - new Vector3(offset.x,offset.y,0f), Quaternion.identity);
    }
}
