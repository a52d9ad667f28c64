/*
 * Applies a serialized sorting layer name and sorting order to every Renderer on this GameObject,
 * both at Awake and on each Inspector edit; ExecuteInEditMode lets the result show outside play
 * mode.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer)), ExecuteInEditMode]
public class NGUI_Render : MonoBehaviour
{
    [SerializeField,SortingLayer]
    string layerName = "Default";

    [SerializeField]
    int orderInLayer = 0;

    Renderer _renderer;

    void Awake()
    {
        // Assigning through the properties rather than the fields is what pushes the values onto
        // the renderers.
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        set
        {
            layerName = value;
            // The field is written first, so the getter and the saved value always match what the
            // renderers receive.
            foreach (Renderer render in GetComponents<Renderer>())
            {
                render.sortingLayerName = layerName;
            }
        }
        get { return layerName; }
    }

    public int OrderInLayer
    {
        set
        {
            orderInLayer = value;
            foreach (Renderer render in GetComponents<Renderer>())
            {
                render.sortingOrder = orderInLayer;
            }
        }
        get { return orderInLayer; }
    }
}
