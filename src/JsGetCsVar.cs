using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class JsGetCsVar : MonoBehaviour
{
    public GameObject globalMgr;
    public Component globalMgrScript;
    public Component ScriptCharacterMotor;

    public void Start()
    {
        globalMgr = GameObject.Find("GameObjectGlobalMgr");
        // Components are looked up by type name string, giving null when absent.
        globalMgrScript = globalMgr.GetComponent("GlobalMgr");
        ScriptCharacterMotor = this.gameObject.GetComponent("CharacterMotor");
    }
    
    public void Update()
    {
        // ToBool treats a missing motor as false, so the block is skipped.
        if(RuntimeServices.ToBool(ScriptCharacterMotor)) //if null ,would not exec
        {
        }
    }

    public void Main()
    {
    }
}
