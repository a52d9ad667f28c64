using UnityEngine;

// The custom property drawer attribute.
internal class SortingLayerAttribute : PropertyAttribute
{
}
