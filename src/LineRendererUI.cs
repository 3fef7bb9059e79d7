/*
 * Keeps a label at a fixed offset from AssignedObject, turned to face the main camera, with a line
 * drawn from the label to the object.
 */
using UnityEngine;

public class LineRendererUI : MonoBehaviour
{
    public LineRenderer LinerendererLocal;
    public GameObject AssignedObject;
    public Vector3 OffsetPosition;
    private void Enable()
    {

    }

    [ContextMenu("SetLines")]
    public void SetLines()
    {
        LinerendererLocal.SetPosition(1, AssignedObject.transform.position);
        LinerendererLocal.SetPosition(0, this.transform.position);
    }
    void Update()
    {
        LinerendererLocal.SetPosition(1, AssignedObject.transform.position);
        // Endpoint 0 is taken before the move below, so it uses the label's position from the
        // previous frame.
        LinerendererLocal.SetPosition(0, this.transform.position);
        this.transform.position = AssignedObject.transform.position + OffsetPosition;
        Vector3 targetPosition = Camera.main.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(targetPosition);
    }
}
