/*
 * Relays entry into and exit from this trigger as Activate and Deactivate messages to each
 * non-null object in objCollection; receivers lacking those methods are ignored.
 */
using UnityEngine;

[System.Serializable]
public class Trigger : MonoBehaviour {
	public GameObject[] objCollection;
		
	public virtual void  OnTriggerEnter ( Collider trigger  ){
		for ( int i = 0; i < objCollection.Length;i++  )
		{
			GameObject obj = objCollection[i];
			if (obj)
			{
				obj.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void  OnTriggerExit ( Collider trigger  ){
		for ( int i = 0; i < objCollection.Length;i++  )
		{
			GameObject obj = objCollection[i];
			if (obj)
			{
				obj.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
