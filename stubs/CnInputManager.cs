// Stand-in for CnControls' touch joysticks (a device): each axis gives the value last set for it.
using System.Collections.Generic;

namespace CnControls {
    public static class CnInputManager {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        // What a joystick's drag does; the example sets it.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}
