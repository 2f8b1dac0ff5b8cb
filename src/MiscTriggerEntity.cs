using SynapseGaming.LightingSystem.Core;

namespace Saturn9
{
    /// <summary>
    /// A trigger in the scene, found by name. Once m_Complete it is no longer offered to the player.
    /// </summary>
    public class MiscTriggerEntity : INamedObject
    {
        public string Name { get; set; }
        public bool m_Complete;
    }
}
