using UnityEngine;

public class VehicleLight : MonoBehaviour
{
    public Material matOn;
    public Material matOff;
    public bool doubleMat;
    public bool has_flares;
    public bool halo;
    public GameObject[] flares;


    public bool interior_light;
    /// <summary>
    /// This default equals interior_color_on, so toggling shows no change until one color is set
    /// differently.
    /// </summary>
    public Color interior_color_normal = new Color(0.1f, 0.1f, 0.1f);
    public Color interior_color_on = new Color(0.1f, 0.1f, 0.1f);
    /// <summary>
    /// Interior lights only tint the existing material's color and never swap materials or touch
    /// flares; other lights swap between matOn and matOff and may toggle flares.
    /// </summary>
    public void TurnLight(bool on)
    {
        if(interior_light)
        {
            if (on)
                renderer.material.color = interior_color_on;
            else
                renderer.material.color = interior_color_normal;
        }
        else
        {
            if (doubleMat)
            {
                // Two slots, both filled with the same material, so the renderer ends up with
                // exactly two materials whatever it had before.
                Material[] materials = new Material[2];
                MeshRenderer m = GetComponent<MeshRenderer>();
                if (on)
                {
                    for (int i = 0; i < materials.Length; i++)
                    {
                        materials[i] = matOn;
                    }
                }
                else
                {
                    for (int i = 0; i < materials.Length; i++)
                    {
                        materials[i] = matOff;
                    }
                }
                m.materials = materials;
            }
            else if (!halo)
            {
                // Halo lights keep their material unchanged and only react through their flares.
                if (on) GetComponent<MeshRenderer>().material = matOn;
                else GetComponent<MeshRenderer>().material = matOff;
            }
            // Reached for double-material, single-material and halo lights alike.
            if (has_flares)
                for (int i = 0; i < flares.Length; i++)
                {
                    if (on) flares[i].SetActive(true);
                    else flares[i].SetActive(false);
                }
        }
    }
}
