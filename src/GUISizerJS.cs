/*
 * Fits GUI drawing laid out for a fixed 1200 by 1920 reference screen onto the real screen with
 * one uniform scale, centring the leftover space. ComputeScaleAndOffset refreshes the shared scale
 * and offset from the current screen size. BeginGUI saves GUI.matrix on a stack and multiplies
 * that transform in, and EndGUI pops it, so the two calls must be paired.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUISizerJS
{
    [NonSerialized]
    public static float width = 1200f;
    [NonSerialized]
    public static float height = 1920f;
    [NonSerialized]
    public static float scale;
    [NonSerialized]
    public static Vector3 offset;
    [NonSerialized]
    public static float rotationAngle;
    [NonSerialized]
    public static ArrayList stack = new ArrayList();
    [NonSerialized]
    public static Vector3 guiOffset = Vector3.zero;

    public static void BeginGUI()
    {
        stack.Add(GUI.matrix);
        var matrix = default(Matrix4x4);
        ComputeScaleAndOffset();
        matrix.SetTRS(offset + guiOffset, Quaternion.identity, Vector3.one * scale);
        GUI.matrix *= matrix;
    }

    public static void EndGUI()
    {
        GUI.matrix = (Matrix4x4)stack[stack.Count - 1];
        stack.RemoveAt(stack.Count - 1);
    }

    public static void ApplyToTransformForOrthogonalProjection(Rect rect, Transform transform)
    {
        ComputeScaleAndOffset();
        // Maps pixel x in 0..Screen.width to -Screen.width..Screen.width and flips y, anchoring
        // the object at the rect's bottom edge.
        transform.position = new Vector3(2 * (rect.x * scale + offset.x) - Screen.width,
                                         Screen.height - 2 * ((rect.y + rect.height) * scale + offset.y),
                                         0);
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one * 2f * scale;
    }

    private static void ComputeScaleAndOffset()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float screenAspect = screenWidth / screenHeight;
        scale = 1f;
        offset = Vector3.zero;
        // Screens relatively wider than the reference fit by height and are centred horizontally;
        // narrower ones fit by width. For example, a 1080x1920 screen has aspect 0.5625, below
        // 0.625, so scale is 0.9 and offset.y is (1920 - 1728)/2 = 96.
        if (screenAspect >= width / height)
        {
            scale = Screen.height / height;
            offset.x += (Screen.width - width * scale) * 0.5f;
        }
        else
        {
            scale = Screen.width / width;
            offset.y += (Screen.height - height * scale) * 0.5f;
        }
    }

}
