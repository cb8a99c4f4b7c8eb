/*
 * Kills a Player that enters this liquid during play, passing Type to KillPlayer. It spawns
 * BlobPrefab 0.3 units above the liquid when certain environment objects enter.
 */
using UnityEngine;

public class Water_v2 : MonoBehaviour
{
    public GameObject BlobPrefab;

    public string Type;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Player" && LevelController.IsPlaying)
        {
                col.gameObject.GetComponent<PlayerController>().KillPlayer(Type);
        }
        // && binds before ||, so the Collider name test applies only to the Environment tag; any
        // EnvironmentC or Obstacles object matches.
        if (col.gameObject.tag == "Environment" && col.gameObject.name == "Collider" || col.gameObject.tag == "EnvironmentC" || col.gameObject.tag == "Obstacles")
        {
            Instantiate(BlobPrefab, transform.position + new Vector3(0,0.3f), transform.rotation);
        }
    }
}
