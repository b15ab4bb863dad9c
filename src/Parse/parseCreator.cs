/*
 * Unity component that holds one GameObject reference and has empty virtual Awake and Main hooks.
 */
using UnityEngine;

[System.Serializable]
public class parseCreator : MonoBehaviour
{
	public GameObject obParse;
	
    public virtual void Awake()
    {
    }

    
    public virtual void Main()
    {
        
    }
    
}
