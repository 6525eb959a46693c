/*
 * Idle or grabbed state of a control, tracked by counting its grabs.
 */
using UnityEngine;

namespace ZenviNo {
    public enum ControlState {
        Normal = 0,
        Grabbed = 1
    }
}
