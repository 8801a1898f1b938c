// The host's part: the mod loader adds the plug-in, then the game spawns a creature for each
// argument, which the player tames.
using System;
using TameCommands;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<TameCommandsPlugin>();
foreach (string arg in args)
{
    Tameable creature = new GameObject(arg + "(Clone)").AddComponent<Tameable>();
    Console.WriteLine(creature.gameObject.name + " commandable: " + creature.m_commandable);
    Console.WriteLine("wild: " + creature.GetHoverText());
    creature.m_tamed = true;
    Console.WriteLine("tamed: " + creature.GetHoverText());
}
