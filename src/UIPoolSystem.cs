/*
 * Pre-builds a fixed set of inactive UI objects under one parent and hands them out on request.
 * GetObject takes from the front, sets its text and PlusTextScript and activates it; DestroyObject
 * returns and hides it; ClearPool destroys all pooled objects and sets the list to null, so no
 * other call may follow it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPoolSystem {

    private List< GameObject > _pool;

    public UIPoolSystem(int size, GameObject prefab, GameObject parent) {
        _pool = new List<GameObject>();

        for(int i = 0; i < size; i ++) {
            GameObject spawned = GameObject.Instantiate(prefab);
            spawned.transform.SetParent(parent.transform);
            spawned.gameObject.SetActive(false);
            spawned.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _pool.Add(spawned);
        }
    }

    public List < GameObject > Pool => _pool;

    /// <summary>
    /// Returns null once every object is out. custRp of -1 means the text shows the current rppt,
    /// and that -1 is still passed on as pointsToAdd.
    /// </summary>
    public GameObject GetObject(Vector2 position, double custRp = -1, bool rp = true) {
        if (_pool.Count > 0) {
            GameObject objFromPool = _pool[0];
            _pool.RemoveAt(0);

            double rppt = custRp == -1 ? MoneyController.Instance.rppt : custRp;

            objFromPool.GetComponentInChildren < Text > ().text = string.Format("{0}", rppt.ToGoodString());

            PlusTextScript plusTextScript = objFromPool.GetComponent < PlusTextScript > ();
            plusTextScript.rp = rp;
            plusTextScript.pointsToAdd = custRp;

            objFromPool.transform.position = new Vector3(position.x, position.y, 0);
            objFromPool.gameObject.SetActive(true);
            return objFromPool;
        }
        return null;
    }

    public void DestroyObject(GameObject obj) {
        _pool.Add(obj);
        obj.gameObject.SetActive(false);
    }

    public void ClearPool() {
        while (_pool.Count > 0) {
            GameObject obj = _pool[0];
            _pool.RemoveAt(0);
            Object.Destroy(obj);
        }

        _pool = null;
    }
}
