/*
 * Loops a UI element from StartPos to LoopPosition, taking 1/movementSpeed seconds per pass and
 * then jumping back; a negative speed runs the loop backwards. Vector3.Lerp clamps any overshoot
 * of curlerp to the end point.
 */
using UnityEngine;
using UnityEngine.UI;

public class imageFakeScroll : MonoBehaviour {


    [SerializeField]
    private RectTransform UIElement;

    public Vector3 StartPos;
    public Vector3 LoopPosition;

    public float movementSpeed;

    private float curlerp;

    private void Update()
    {
        if (curlerp < 0)
        {
            curlerp = 1;
        }
        if (curlerp > 1)
        {
            curlerp = 0;
        }

        curlerp += Time.deltaTime * movementSpeed;

        UIElement.anchoredPosition = Vector3.Lerp(StartPos, LoopPosition, curlerp);

    }
}
