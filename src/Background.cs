/*
 * Builds an endless row of randomly chosen background sprite tiles under this object and slides
 * the whole row against the camera's horizontal velocity, scaled by SpeedMultiplier. Start lays
 * down slots 0 and 1 at multiples of Distance rounded to one decimal (10.24 gives 10.2). Update
 * adds one tile per frame once the camera x comes within one Distance of slot nextTile: with
 * Distance 10 and nextTile 2, that is at camera x 10.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public GameCamera Camera;

    public float SpeedMultiplier;
    float speed;

    public int Layer;

    public float Distance;

    public Sprite[] Env;

    GameObject tile;
    /// <summary>
    /// Index of the next slot to fill; it starts at 2 because Start has already placed slots 0 and
    /// 1.
    /// </summary>
    int nextTile = 2;

    void Start()
    {
        Camera = GameObject.Find("Camera").GetComponent<GameCamera>(); 
        for (int i = 0; i < 2; i++)
        {    
            tile = new GameObject("Background");
            tile.transform.parent = transform;
            
            tile.AddComponent<SpriteRenderer>().sprite = Env[Random.Range(0, Env.Length)];
            tile.GetComponent<SpriteRenderer>().sortingOrder = Layer;
            tile.transform.position = new Vector3(i * (Mathf.Round(Distance * 10) / 10), 0, 0);
        }
    }
    void Update()
    {
        if (Camera.transform.position.x + Distance >= nextTile * Distance)
        {
            tile = new GameObject("Background");
            tile.transform.parent = transform;
            
            tile.AddComponent<SpriteRenderer>().sprite = Env[Random.Range(0, Env.Length)];
            tile.GetComponent<SpriteRenderer>().sortingOrder = Layer;
            tile.transform.position = new Vector3(nextTile * (Mathf.Round(Distance * 10) / 10), 0, 0);

            nextTile++;
        }
        speed = Camera.Velocity.x;
        transform.position -= new Vector3(speed * SpeedMultiplier * Time.deltaTime, 0);
    }
}
