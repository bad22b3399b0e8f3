// Stand-in for UnityEngine.Camera (Unity 4 engine API): an orthographic camera looking along its local +z; one projection
// (viewport rect, orthographicSize, Screen size) for ScreenPointToRay, ScreenToWorldPoint and WorldToScreenPoint.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The enabled camera named "MainCamera", else the first enabled camera of the active scene.
        public static Camera main
        {
            get
            {
                var all = Engine.SceneObjects.Where(g => g.activeInHierarchy)
                    .SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                return all.FirstOrDefault(c => c.gameObject.name == "MainCamera") ?? all.FirstOrDefault();
            }
        }

        float halfW => orthographicSize * rect.width * Screen.width / (rect.height * Screen.height);

        Vector3 ToWorld(Vector3 p)
        {
            float nx = (p.x - rect.x * Screen.width) / (rect.width * Screen.width) * 2 - 1;
            float ny = (p.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2 - 1;
            return transform.position + transform.rotation * new Vector3(nx * halfW, ny * orthographicSize, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ToWorld(new Vector3(position.x, position.y, 0)), transform.forward);
        public Vector3 ScreenToWorldPoint(Vector3 position) => ToWorld(position);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((rect.x + (l.x / halfW + 1) / 2 * rect.width) * Screen.width,
                (rect.y + (l.y / orthographicSize + 1) / 2 * rect.height) * Screen.height, l.z);
        }
    }
}
