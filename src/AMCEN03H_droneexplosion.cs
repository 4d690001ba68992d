/*
 * Spawns the explosion prefab and plays an explosion sound when this object is destroyed, at the
 * mouse cursor projected 10 units in front of the main camera, not at the object itself.
 */
using UnityEngine;

public class AMCEN03H_droneexplosion : MonoBehaviour
{
    private GameObject particlePrefab;

    void Start()
    {
        particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;
    }

    void OnDestroy()
    {
        Instantiate(particlePrefab, Camera.main.ScreenToWorldPoint(new Vector3(
            Input.mousePosition.x, Input.mousePosition.y, 10)), Quaternion.identity);
		Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
    }

    void Update()
    {
    }
}
