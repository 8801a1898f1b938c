// Plain stand-in for the game's Tameable component: only the members the plug-in and host use.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Tameable : MonoBehaviour
{
    public bool m_commandable;
    public bool m_tamed;

    private void Awake()
    {
    }

    public bool IsTamed()
    {
        return m_tamed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        string n = gameObject.name;
        return n.Length == 0 ? "" : n + (IsTamed() ? " (tame)" : " (wild)");
    }
}
