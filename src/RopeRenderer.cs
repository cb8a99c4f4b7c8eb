/*
 * Draws a rope as a line through the child objects rope_fragment0 to rope_fragment(chains - 1),
 * which are looked up once at Start; the default 17 gives rope_fragment0 through rope_fragment16.
 * Each frame every point is re-sampled and shifted by -2 on z.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeRenderer : MonoBehaviour
{
    LineRenderer lr;
    List<GameObject> nodes = new List<GameObject>();

    public int chains = 17;

    void Start()
    {
        lr = GetComponent<LineRenderer>();
        lr.SetVertexCount(chains);

        for (int i = 0; i < chains; i++)
        {
            nodes.Add(transform.Find("rope_fragment" + i).gameObject);
        }
    }

    void Update()
    {
        for (int i = 0; i < chains; i++)
        {
            lr.SetPosition(i, nodes[i].transform.position + new Vector3(0, 0, -2));
        }
    }
}
