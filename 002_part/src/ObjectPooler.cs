/*
 * Object pool keyed by tag. Awake fills one queue of inactive instances per Pool entry, parented
 * under this object, then refreshes homing and ring targets. GetFromPool hands out the next object
 * and tops the queue up with a clone when it empties, returnToPool queues an object again, and
 * Release activates everything queued under a tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler Instance;

    [System.Serializable]
    public class Pool
    {
        [Tooltip("Put the name of the Prefab Exactly as is! Or a custom one without a Prefab")]
        public string Tag;
        public GameObject prefab;
        public int size;
    }

    public List<Pool> Pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    private void Awake()
    {
        // Set unconditionally, so the last instance to wake becomes Instance.
        Instance = this;

        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in Pools)
        {
            Queue<GameObject> objPool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab, transform.position, Quaternion.identity, transform);
                obj.SetActive(false);

                objPool.Enqueue(obj);
            }
            // A repeated Tag makes Dictionary.Add throw; a size of 0 leaves an empty queue, which
            // makes the first GetFromPool throw.
            poolDictionary.Add(pool.Tag, objPool);
        }
        //finally, let's do this before we leave
        HomingAttackControl.UpdateHomingTargets();
        LightDashControl.UpdateRingTargets();
    }

    public GameObject GetFromPool(string tag)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            return null;
        }

        // The object is returned in whatever active state it has; activating it is up to the
        // caller.
        GameObject objToGet = poolDictionary[tag].Dequeue();

        if (poolDictionary[tag].Count == 0)
        {
            // With size 1 the first call empties the queue, so a clone of the handed-out object is
            // added.
            poolDictionary[tag].Enqueue(Instantiate(objToGet, transform.position, Quaternion.identity, transform));
        }

        return objToGet;
    }

    public void returnToPool(string tag, GameObject obj)
    {
        // No tag check here, unlike GetFromPool, and nothing stops an object from being queued
        // twice.
        poolDictionary[tag].Enqueue(obj);
    }

    public void Release(string tag = "DeadPool")
    {
        // Count is read before the loop, so only objects queued at the start are released.
        int count = poolDictionary[tag].Count;

        for (int i = 0; i < count; i++)
        {
            poolDictionary[tag].Dequeue().SetActive(true);
        }
    }
}
