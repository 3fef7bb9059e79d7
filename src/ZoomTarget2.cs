/*
 * Zooms the main camera by easing its field of view toward distance each frame; scrolling and the
 * plus and minus keys change distance. Mouse drags update the orbit angles x and y. Input is
 * ignored while the pointer is over UI or AppRoot locks model movement, but the easing still runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ZoomTarget2 : MonoBehaviour
{
    public Transform target;         
    public Transform camera;
    public float distance = 10.0f;
    public int cameraSpeed = 5;


    private float xSpeed = 175.0f;
    private float ySpeed = 75.0f;
    
    private int yMinLimit = 20;
    private int yMaxLimit = 80;

    public float minDistance = 5.0f;
    public int maxDistance = 20;

    private float x;
    private float y;


    AppRoot _AppRoot;


    public float SmoothZoom;

    public void DistanceSet(float SetNewDistance)
    {
     
        distance = SetNewDistance;
    }


    void Start()
    {
        _AppRoot = FindObjectOfType<AppRoot>();

        Vector3 euler = transform.eulerAngles;
        x = euler.y;
        y = euler.x;


    }

    void Update()
    {
        // distance is a field of view in degrees; with SmoothZoom 5 and a 0.02 s frame, a field of
        // view of 60 eases to 56 on its way toward 20.
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, distance, SmoothZoom * Time.unscaledDeltaTime);

       
      
        if (EventSystem.current.IsPointerOverGameObject())
        {
       
            return; }


        if (_AppRoot.LockModelMovement ||_AppRoot.LockModelMovementDragElement)
        {
            return;
        }


        
        // Steps scale with the current field of view, so zoom feels proportional: at 20 degrees, a
        // 0.1 scroll adds 2.
        distance += Input.GetAxis("Mouse ScrollWheel") * Camera.main.fieldOfView;
        if (Input.GetKey(KeyCode.KeypadPlus) || Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.Equals))
        {
            distance -= .01f * Camera.main.fieldOfView;
        }

        if (Input.GetKey(KeyCode.KeypadMinus) || Input.GetKey(KeyCode.Minus))
        {
          
            distance += .01f * Camera.main.fieldOfView;
        }



        // With the default limits, the field of view stays between 5 and 20 degrees.
        distance = Mathf.Clamp(distance, minDistance, maxDistance);

       
        if (Input.GetMouseButton(0))
        {
            
                x += Input.GetAxis("Mouse X") * xSpeed * 0.2f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.2f;
            

        }

        

        y = ClampAngle(y, yMinLimit, yMaxLimit);


        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position; //target position of the object


    }

    



    /// <summary>
    /// Wraps by at most one turn, then clamps: 370 becomes 10, then 20 with the 20 to 80 limits.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }







}
