using UnityEngine;

namespace PiratesNamespace
{
    // Something a dragged object can be dropped on (DragNDrop finds it on the object under the finger).
    public interface DropHandler
    {
        GameObject gameObject { get; }
        bool hasDragOn { get; }
        bool handleDrop(GameObject g);
        void handleDragEnter(GameObject g);
        void handleDragExit(GameObject g);
    }
}
