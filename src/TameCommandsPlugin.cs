/*
 * Registers a BepInEx plugin that binds four config entries, builds a case-insensitive set of
 * excluded prefab names, and applies the Harmony postfixes declared in its own class. After each
 * Tameable's Awake, one postfix sets m_commandable unless the plugin is off or the prefab is
 * excluded. After GetHoverText, another appends the configured hint for tamed, commandable,
 * non-excluded creatures. Both postfixes read the config entries and the Excluded set, so Awake
 * fills them before patching.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace TameCommands
{
    /// <summary>
    /// Makes every tamed creature commandable, so the follow/stay command works
    /// on it, and optionally adds a follow/stay line to its hover text.
    /// </summary>
    [BepInPlugin(Guid, Name, Version)]
    public class TameCommandsPlugin : BaseUnityPlugin
    {
        public const string Guid = "obsavan.valheim.tamecommands";
        public const string Name = "TameCommands";
        public const string Version = "1.0.0";

        private static ManualLogSource _log;

        private static ConfigEntry<bool> _enabled;
        private static ConfigEntry<string> _excludePrefabs;
        private static ConfigEntry<bool> _showHint;
        private static ConfigEntry<string> _hintText;

        /// <summary>
        /// Case-insensitive, so an entry "hen" in the config matches a prefab named "Hen".
        /// </summary>
        private static readonly HashSet<string> Excluded =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private void Awake()
        {
            _log = Logger;

            _enabled = Config.Bind("1 - General", "Enabled", true,
                "Turn the plugin on or off.");
            _excludePrefabs = Config.Bind("1 - General", "ExcludePrefabs", "",
                "Comma separated prefab names that keep vanilla behaviour (e.g. Hen,Chicken).");
            _showHint = Config.Bind("2 - Hover", "ShowHint", true,
                "Add a 'follow / stay' line to the hover text of tamed creatures.");
            _hintText = Config.Bind("2 - Hover", "HintText", "[E] Follow / Stay",
                "Text used for the hover hint.");

            // Clearing before refilling keeps names from an earlier Awake from lingering.
            Excluded.Clear();
            // A null value is treated as empty, and blank pieces are dropped after trimming, so
            // "Hen, ,Chicken" yields only Hen and Chicken.
            foreach (string entry in (_excludePrefabs.Value ?? "").Split(','))
            {
                string prefab = entry.Trim();
                if (prefab.Length > 0)
                {
                    Excluded.Add(prefab);
                }
            }

            // Runs after the config and Excluded set are ready, since the patched methods read
            // both.
            new Harmony(Guid).PatchAll(typeof(TameCommandsPlugin));
            Logger.LogInfo(Name + " " + Version + " loaded.");
        }

        // ---- enable the command on every tamed creature -------------------

        [HarmonyPatch(typeof(Tameable), "Awake")]
        [HarmonyPostfix]
        private static void TameableAwake(Tameable __instance)
        {
            // Unity's overloaded == makes the check catch destroyed components too, not just a C#
            // null reference.
            if (!_enabled.Value || __instance == null)
            {
                return;
            }
            // Names are compared with the clone suffix stripped, so spawned instances match the
            // plain names in the config.
            if (Excluded.Contains(PrefabName(__instance.gameObject)))
            {
                return;
            }
            // Creatures that are already commandable are left untouched and not logged.
            if (!__instance.m_commandable)
            {
                __instance.m_commandable = true;
                _log.LogDebug("'" + PrefabName(__instance.gameObject) + "' is now commandable.");
            }
        }

        // ---- hover hint ----------------------------------------------------

        [HarmonyPatch(typeof(Tameable), "GetHoverText")]
        [HarmonyPostfix]
        private static void HoverPostfix(Tameable __instance, ref string __result)
        {
            if (!_enabled.Value || !_showHint.Value || __instance == null)
            {
                return;
            }
            // Checking m_commandable keeps the hint off creatures where the command would not
            // work.
            if (string.IsNullOrEmpty(__result) || !__instance.IsTamed() ||
                !__instance.m_commandable)
            {
                return;
            }
            // Excluded prefabs that are commandable on their own still get no hint.
            if (Excluded.Contains(PrefabName(__instance.gameObject)))
            {
                return;
            }
            __result = __result + "\n" + _hintText.Value;
        }

        private static string PrefabName(GameObject go)
        {
            if (go == null)
            {
                return string.Empty;
            }
            string n = go.name;
            // "Wolf(Clone)" gives index 4 and becomes "Wolf"; a name without the suffix is only
            // trimmed.
            int i = n.IndexOf("(Clone)", StringComparison.Ordinal);
            if (i >= 0)
            {
                n = n.Substring(0, i);
            }
            return n.Trim();
        }
    }
}
