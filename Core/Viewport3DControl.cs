/*
 * Plain serializable data classes make up a curve: a Curve holds arrays of CurveVertex and
 * CurveSegment objects, and each vertex can hold a reference to a CurveSegment.
 */
using System.Windows.Forms;

namespace Bradanor.SA.Core
{
    internal class Viewport3DControl
    {
        [System.Serializable]
        internal class CurveVertex
        {
            public int modelIdx = 0;
            public int modelIdx2 = 0;
            public object modelBase = null;
            public object layout = null;
            public object modelDeformed = null;
            public float T = 0;
            public CurveSegment segment = null;
        }

        [System.Serializable]
        internal class CurveSegment
        {
            public int anchorVIdx = 0;
            public string anchorKey = null;
            /// <summary>
            /// Defaults to an empty array, unlike the null vertex and segment arrays of Curve, so
            /// it can be iterated without a null check.
            /// </summary>
            public string[] floatingKeys = new string[0];
        }

        [System.Serializable]
        internal class Curve
        {
            public bool closed = false;
            public CurveVertex[] vertices = null;
            public CurveSegment[] segments = null;
            public int numKeys = 0;
        }

    }
}
