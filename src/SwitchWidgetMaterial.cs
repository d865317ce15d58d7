/*
 * Replaces the sibling widget's material with the serialized one once, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class SwitchWidgetMaterial : MonoBehaviour
{
    [SerializeField]
    private Material m_material;

    private void Start()
    {
        var widget = GetComponent<UIWidget>();

        widget.material = m_material;
    }
}
