/*
 * Depth-first name search through a Transform hierarchy; the generic overload runs the same search
 * and returns a component of type T from the match.
 */
using UnityEngine;

public class FindGameObject {


	/// <summary>
	//搜索子对象
	/// </summary>
	/// <param name="trsParent">父对象</param>
	/// <param name="childName">子对象的名称</param>
	public static Transform FindChild(Transform trsParent, string childName)//查找子对象
	{
		Transform queryTransform = trsParent.Find(childName);//根据名称类型查找子对象
		if (queryTransform != null)
		{
			return queryTransform;
		}
		
		Transform goChild = null;
		for (int i = 0; i < trsParent.childCount; i++)
		{
			queryTransform = trsParent.GetChild(i);
			// The first match in child order wins, even if it is deeper than a match under a later
			// child.
			goChild= FindChild(queryTransform, childName);//递归调用
			if(goChild != null)
			{
				return goChild;
			}

		}
		return null;
	}

	/// <summary>
	/// 在该节点递归查找游戏对象
	/// </summary>
	public static T FindChild<T>(Transform trans, string goName) where T : Object {
		Transform go = trans.Find(goName);
		if (go != null)
		{
			return go.GetComponent<T>();
		}
		
		Transform goChild = null;
		for (int i = 0; i < trans.childCount; i++)
		{
			go = trans.GetChild(i);
			// Resolves to the non-generic overload, so this returns a Transform.
			goChild = FindChild(go, goName);

			if (goChild != null) {
				// Returns null if the match lacks a T component; the search stops here.
				return goChild.GetComponent<T>();
			}
			
		}
		return null;
		
	}


}
