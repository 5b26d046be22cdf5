/*
 * Holds an object's color set and keeps Unity layers in step with it, so layer-based collision and
 * camera culling follow the colors.
 */
using UnityEngine;

public class ColorLayerComponent : MonoBehaviour
{
    public Colors CurrentColors { 
        get { return currentColors; } 
        set {
            currentColors = value;
            // Each child collision component's object gets a layer from that component's own
            // CurrentColors.
            var collisions = GetComponentsInChildren<CollisionComponent>();
            foreach(var col in collisions)
            {
                col.gameObject.layer = ColorsHelpers.ToLayerId(col.CurrentColors);
            }
        } }

    [SerializeField]
    private Colors currentColors = Colors.All;
    // Start is called before the first frame update
    void Start()
    {
        // Applies the starting colors to this object's own layer.
        gameObject.layer = ColorsHelpers.ToLayerId(CurrentColors);
    }

}
