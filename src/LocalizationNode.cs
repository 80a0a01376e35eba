/*
 * On each enable, turns on the GameObject configured for the device's system language and turns
 * off the other configured objects, unless an earlier matching entry already claimed the same
 * object. Children named in no config are shown only when no language matched, so they act as the
 * fallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationNode : MonoBehaviour {

	[SerializeField] Config[] configs;

  	GameObject inUse;

    List<GameObject> unUse = new List<GameObject>();

	void OnEnable(){
		inUse = null;
		unUse.Clear();
		foreach (var item in configs) {
			if(Application.systemLanguage == item.language){
				inUse = item.activeGameObject;
				item.activeGameObject.SetActive(true);
			}else{

				if(!unUse.Contains(item.activeGameObject)){
					unUse.Add(item.activeGameObject);
				}

				if(inUse != item.activeGameObject){
					item.activeGameObject.SetActive(false);
				}
			}
		}

		for (int i = 0; i < this.transform.childCount; i++) {
			if(this.transform.GetChild(i).gameObject != inUse && !unUse.Contains(this.transform.GetChild(i).gameObject)){
				this.transform.GetChild(i).gameObject.SetActive(inUse == null);
			}
		}
	}

    [System.Serializable]
    public class Config{
		public SystemLanguage language;
		public GameObject activeGameObject;
	}
}
