// Stand-in for Photon PUN, offline: one client that owns what it makes; an RPC runs at once on the
// [PunRPC] methods of the view's object.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PhotonView : Component
{
    /// <summary>True unless the host makes this a copy owned by another client.</summary>
    public bool isMine = true;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        var calls = gameObject.components.SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == methodName && m.IsDefined(typeof(PunRPC))).Select(m => (c, m))).ToList();
        if (calls.Count == 0)
            Debug.LogError("PhotonView: no [PunRPC] method " + methodName + " on " + gameObject.name);
        foreach (var (component, method) in calls)
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, parameters, null);
    }
}

public enum PhotonTargets
{
    All
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public static class PhotonNetwork
{
    /// <summary>Copies the inactive prefab of that name that the host made (Resources).</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) =>
        (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);

    public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);
}

public class PhotonStream
{
    public bool isWriting;
}

public class PhotonMessageInfo
{
}
