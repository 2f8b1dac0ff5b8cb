// Stand-in for the lighting and rendering library (SynapseGaming.LightingSystem), which can't be
// had: a renderer. It keeps the scene's objects, entities and lights, finds them by name and
// type, and draws each scene object that is rendered as a flat picture of its first mesh
// effect's diffuse map, tinted by its emissive colour, at the place the game gives it.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Effects.Deferred;
using SynapseGaming.LightingSystem.Rendering;

namespace SynapseGaming.LightingSystem.Core
{
    [Flags]
    public enum ObjectVisibility { None = 0, Render = 1, RenderShadowsAndLights = 2, DepthPrePass = 4 }

    public enum TransparencyMode { None }

    public interface INamedObject
    {
        string Name { get; }
    }

    public class ObjectManager
    {
        internal readonly List<object> m_Objects = new List<object>();

        public void Submit(object obj)
        {
            m_Objects.Add(obj);
        }

        public bool Find<T>(string name, bool ignoreCase, out T result) where T : class
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (object obj in m_Objects)
            {
                INamedObject named = obj as INamedObject;
                if (obj is T && named != null && string.Equals(named.Name, name, comparison))
                {
                    result = (T)obj;
                    return true;
                }
            }
            result = null;
            return false;
        }
    }

    public class SceneInterface
    {
        public readonly ObjectManager ObjectManager = new ObjectManager();

        public void Render(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            foreach (object obj in ObjectManager.m_Objects)
            {
                SceneObject sceneObject = obj as SceneObject;
                if (sceneObject == null || (sceneObject.Visibility & ObjectVisibility.Render) == 0) continue;
                DeferredObjectEffect effect = sceneObject.RenderableMeshes[0].Effect as DeferredObjectEffect;
                if (effect != null && effect.DiffuseMapTexture != null)
                    spriteBatch.Draw(effect.DiffuseMapTexture, sceneObject.Bounds, new Color(effect.EmissiveColor));
            }
            spriteBatch.End();
        }
    }
}

namespace SynapseGaming.LightingSystem.Rendering
{
    public class RenderableMesh
    {
        public object Effect;
    }

    public class SceneObject : Core.INamedObject
    {
        public string Name { get; set; }
        public Rectangle Bounds;
        public Core.ObjectVisibility Visibility = Core.ObjectVisibility.Render;
        public readonly List<RenderableMesh> RenderableMeshes = new List<RenderableMesh>();

        public SceneObject(string name, Rectangle bounds, object effect)
        {
            Name = name;
            Bounds = bounds;
            RenderableMeshes.Add(new RenderableMesh { Effect = effect });
        }
    }
}

namespace SynapseGaming.LightingSystem.Effects { }

namespace SynapseGaming.LightingSystem.Effects.Deferred
{
    public class DeferredObjectEffect
    {
        public Texture2D DiffuseMapTexture;
        public float SpecularAmount;
        public float SpecularPower;
        public Vector3 EmissiveColor;
        public Core.TransparencyMode TransparencyMode;
    }
}

namespace SynapseGaming.LightingSystem.Lights
{
    public class PointLight
    {
        public bool Enabled;
    }
}
