/*
 * Fills ParentGrid with one prefab instance per entry in Global.Missions, named by the entry's
 * key, then sets repositionNow so the grid lays them out.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionControl : MonoBehaviour
{
	public GameObject prefab;
	public UIGrid ParentGrid;
	private Transform parentTransform;
	void Awake(){
		parentTransform=ParentGrid.transform;
	}

	void Start ()
	{
		GameObject go=null;
		foreach(KeyValuePair<string,UiMission> item in Global.Missions){
			go=Instantiate(prefab)as GameObject;
			go.transform.parent=parentTransform;
			go.name=item.Key;
			go.transform.localPosition=Vector3.zero;
			go.transform.localScale=Vector3.one;
		}
		ParentGrid.repositionNow=true;
	}
}
