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
        this.transform.position = AssignedObject.transform.position + OffsetPosition;
        LinerendererLocal.SetPosition(0, this.transform.position);
        Vector3 targetPosition = Camera.main.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(targetPosition);
    }
}
