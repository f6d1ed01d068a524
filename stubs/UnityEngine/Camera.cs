// Stand-in for Unity's Camera and Screen: a perspective camera (vertical fieldOfView) over a fixed 1920x1080 screen.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        // Camera space: x right, y up, z forward; a screen point at depth z.
        Vector3 ScreenToCamera(Vector3 p, float z) =>
            new Vector3((p.x / Screen.width * 2 - 1) * TanHalf * Aspect * z, (p.y / Screen.height * 2 - 1) * TanHalf * z, z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + transform.rotation * ScreenToCamera(position, nearClipPlane), transform.rotation * ScreenToCamera(position, 1));

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * ScreenToCamera(position, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (p.y / (p.z * TanHalf) + 1) / 2 * Screen.height, p.z);
        }
    }
}
