using UnityEngine;

[AddComponentMenu("Camera-Control/Key Look")]
public class KeyLook : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    public RotationAxes axes = RotationAxes.MouseXAndY;
    public Camera m_camera;
    public float sensitivityX = 150f;
    public float sensitivityY = 150f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    private float rotationY;

    private void Update()
    {
        float yawInput = 0f;
        float pitchInput = 0f;
        if (Input.GetKey(KeyCode.J))
        {
            yawInput = -1f * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.L))
        {
            yawInput = 1f * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.K))
        {
            pitchInput = -1f * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.I))
        {
            pitchInput = 1f * Time.deltaTime;
        }
        if (yawInput == 0f && pitchInput == 0f) return;
        if (this.axes == RotationAxes.MouseXAndY)
        {
            // With sensitivityX 150 and deltaTime 0.016, one frame holding L adds 2.4 degrees of
            // yaw.
            float rotationX = transform.localEulerAngles.y + yawInput * this.sensitivityX;
            this.rotationY += pitchInput * this.sensitivityY;
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            transform.localEulerAngles = new Vector3(-this.rotationY, rotationX, 0f);
        }
        else if (this.axes == RotationAxes.MouseX)
        {
            // In this mode pitch input is ignored and yaw is applied relative to the current
            // rotation.
            transform.Rotate(0f, yawInput * this.sensitivityX, 0f);
        }
        else
        {
            this.rotationY += pitchInput * this.sensitivityY;
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            transform.localEulerAngles = new Vector3(-this.rotationY, transform.localEulerAngles.y, 0f);
        }
    }

    private void Start()
    {
        // Freezing Rigidbody rotation keeps physics from overriding the angles set in Update.
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        // This replaces any inspector value with the first Camera found on this object or its
        // children.
        m_camera = gameObject.GetComponentInChildren<Camera>();
    }
}
