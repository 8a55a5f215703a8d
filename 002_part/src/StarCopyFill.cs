/*
 * Keeps one image's fill 5% ahead of another's, in edit mode too: a mirror fill of 0.5 gives
 * 0.525.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class StarCopyFill : MonoBehaviour
{
	[SerializeField]
    private Image target;
	[SerializeField]
    private Image mirror;

    private void Update() {
        target.fillAmount = mirror.fillAmount * 1.05f;
    }
}
