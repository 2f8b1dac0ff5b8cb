/*
 * Links gameplay items to their scene objects so that they can be looked up by type. Each Item
 * pairs an ItemType, stored as an int, with its SceneObject, and ItemManager is a list of items
 * searched by that int.
 */
using System.Collections.Generic;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace Saturn9
{
    public class Item
    {
        public enum ItemType { SafeTextPaper, Safe }

        public int m_Type;
        public SceneObject m_SceneObject;

        public Item(int type, SceneObject sceneObject)
        {
            m_Type = type;
            m_SceneObject = sceneObject;
        }

        /// <summary>
        /// Opens the safe: its door, this item's scene object, swings out of view.
        /// </summary>
        public void PeerUseSafe(int peer, int hitZone)
        {
            m_SceneObject.Visibility = ObjectVisibility.None;
        }
    }

    public class ItemManager : List<Item>
    {
        /// <summary>
        /// Returns the first item with this type in list order, or null when the list holds none.
        /// </summary>
        public Item FindObjectByType(int type)
        {
            return Find(item => item.m_Type == type);
        }
    }
}
