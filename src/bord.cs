using System;

using UnityEngine;

[Serializable]
public partial class bord : MonoBehaviour
{
    public Camera cam;
    public int type;
    
    public void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        // Type 1 pins to bottom-left, type 2 to bottom-right, 8 units from camera; other values
        // keep current position.
        if(type==1)
        {
            this.transform.position = cam.ScreenToWorldPoint(new Vector3(0,0,8));
        }
        else if(type==2)
        {
            this.transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width,0,8));
        }
    }

    public void Main()
    {
    }
}
