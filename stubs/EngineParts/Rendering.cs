// Plain stand-in for the game engine: camera, light, fog settings, renderers and particle systems. They only hold
// their values; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The enabled camera on the object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                GameObject cameraObject = GameObject.FindWithTag("MainCamera");
                if (cameraObject == null)
                {
                    return null;
                }
                Camera camera = cameraObject.GetComponent<Camera>();
                if (camera == null || !camera.enabled)
                {
                    return null;
                }
                return camera;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class RenderSettings
    {
        public static float fogStartDistance = 0f;
        public static float fogEndDistance = 300f;
    }

    public class Renderer : Component
    {
        private Material[] materialList;

        // Each renderer has its own materials; at least one is made on first use.
        public Material[] materials
        {
            get
            {
                if (materialList == null || materialList.Length == 0)
                {
                    materialList = new Material[] { new Material() };
                }
                return materialList;
            }
        }

        public Material material
        {
            get { return materials[0]; }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
    }
}
