/*
 * Once, in Awake, puts this particle renderer on the Ground sorting layer at order 6.
 */
using UnityEngine;

public class ParticleRender : MonoBehaviour
{
    private ParticleRenderer pr;

    void Awake()
    {
        pr = GetComponent<ParticleRenderer>();
        pr.sortingOrder = 6;
        pr.sortingLayerName = SortingLayers.Ground.ToString();
    }
}
