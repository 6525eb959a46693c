/*
 * Collects every InterfaceCamera once at start and, in each frame the left mouse button goes down,
 * asks each of them for the control under the cursor.
 */
using UnityEngine;

namespace ZenviNo {
    public class InteractionCameraManager : MonoBehaviour {

        InterfaceCamera[] allCameras;

        object[] allInteractions;

        void Start () {
            allCameras = FindObjectsOfType<InterfaceCamera>();
        }

        void Update () {
            if(Input.GetMouseButtonDown(0)) {
                for(int i = 0; i < allCameras.Length; i++) {
                    Control target = allCameras[i].GetControlFromCoord(Input.mousePosition);
                    if(target != null) {
                        continue;
                    }
                }
            }
        }
    }
}
