using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每帧执行注册的方法
/// </summary>
public class AdGameObject : MonoBehaviour
{
    private static AdGameObject _instance;

    public static AdGameObject Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AdGameObject").AddComponent<AdGameObject>();
            }
            return _instance;
        }
    }

    private List<System.Action> _actions = new List<System.Action>();

    public void AddAction(System.Action action)
    {
        _actions.Add(action);
    }

    public void RemoveAction(System.Action action)
    {
        _actions.Remove(action);
    }

    /// <summary>
    /// Runs over a copy, so an action may remove itself while it runs.
    /// </summary>
    public void Update()
    {
        foreach (System.Action action in _actions.ToArray())
        {
            action();
        }
    }
}
