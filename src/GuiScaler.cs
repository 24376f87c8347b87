/*
 * Scales immediate-mode GUI drawing so a layout built for a recorded reference resolution still
 * fits after the screen size changes. Each Enable/Disable method logs the current screen size,
 * stores it as the reference, and sets or clears the shared ScaleEnabled flag that every other
 * method reads. The Push methods save GUI.matrix on a private list and multiply in a uniform
 * scale, and the Pop methods restore the saved matrix. Pushes and pops must therefore be paired in
 * nested order, with the flag unchanged between them. The ScaleWidth and ScaleHeight variants
 * convert a screen-pixel amount into reference units, one axis at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuiScaler
{
    //Base methods for this script below
    public static bool ScaleEnabled = false;
    /// <summary>
    /// Starts at 0, but since ScaleEnabled also starts false, no division by these fields happens
    /// until an Enable method has stored the current screen width here.
    /// </summary>
    public static float ReferenceWidth = 0;
    public static float ReferenceHeight = 0;

    /// <summary>
    /// Captures the current screen as the reference, so right after this call every scale factor is
    /// exactly 1; only a later change in screen size makes them differ. The other Enable/Disable
    /// methods share this body and differ only in the logged text, the GameHelper call and the flag
    /// value they set.
    /// </summary>
    public static void EnableScalingItemLog()
    {
        GameHelper.ReservedHookG ("/item/danrua.png" + Screen.width + "makehole:     x= " + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = true;
    }

    /// <summary>
    /// Clearing the flag turns every later Pop into a no-op, so any matrix pushed while scaling was
    /// enabled has to be popped before this call, or it stays on the list.
    /// </summary>
    public static void DisableScalingWithBar()
    {
        GameHelper.ReservedHookL ("/gui2/bar.png" + Screen.width + "/gui2/btn0right.png" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = false;
    }

    public static void EnableScalingLeftButton()
    {
        GameHelper.LogDebugMessage ("/" + Screen.width + "/gui2/btn0left.png" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = true;
    }

    public static void DisableScalingUserLog()
    {
        GameHelper.LogErrorMessage ("tao user ao" + Screen.width + "dis" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = false;
    }

    public static void EnableScalingSizeLog()
    {
        GameHelper.LogErrorMessage ("Tăng" + Screen.width + "size= " + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = true;
    }

    public static void EnableScalingPlusLog()
    {
        GameHelper.LogDebugMessage ("item" + Screen.width + "+" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = true;
    }

    public static void DisableScalingInitLog()
    {
        GameHelper.LogDebugMessage ("Init Scale GUI: Screen.w=" + Screen.width + " Screen.h=" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = false;
    }

    public static void EnableScalingLinkLog()
    {
        GameHelper.LogErrorMessage ("link type= /bg/b" + Screen.width + "/gui2/lineColor00.png" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = true;
    }

    public static void EnableScalingHintLog()
    {
        GameHelper.ReservedHookG ("/" + Screen.width + "Vui lòng vào hành trang, chọn ngọc để đính vào vật phẩm" + Screen.height);
        ReferenceWidth = Screen.width;
        ReferenceHeight = Screen.height;
        ScaleEnabled = true;
    }

    /// <summary>
    /// Saves the current GUI.matrix, then appends a uniform scale. For example, with a reference of
    /// 800x600 and a screen of 1920x1080, screenAspect 1.78 is not below 1.33, so scaleMult =
    /// 1080/600 = 1.8.
    /// </summary>
    public static void PushScaledMatrix()
    {
        if (ScaleEnabled)
        {
            matrixStack.Add(GUI.matrix);
            Matrix4x4 svMat = new Matrix4x4();
            svMat = GUI.matrix;

            var screenAspect = (float)Screen.width / (float)Screen.height;
            var guiAspect = (float)ReferenceWidth / (float)ReferenceHeight;
            var scaleMult = 1f;

            Vector3 scale = Vector3.zero;

            // If the screen is relatively narrower than the reference, width is the tighter axis.
            // The branch always picks the smaller of width/ReferenceWidth and
            // height/ReferenceHeight, so the whole reference area fits on screen without
            // stretching.
            if (screenAspect < guiAspect)
                scaleMult = (float)Screen.width / ReferenceWidth;
            else
                scaleMult = (float)Screen.height / ReferenceHeight;

            // A zero translation anchors the scaling at the GUI origin. SetTRS overwrites
            // everything copied into svMat, and multiplying it onto GUI.matrix keeps any transform
            // already applied there.
            svMat.SetTRS(scale, Quaternion.identity, Vector3.one * scaleMult);
            GUI.matrix *= svMat;
        }
    }

    /// <summary>
    /// Converts a screen-pixel width into reference units by undoing the width ratio. For example,
    /// with a reference of 800 and a screen of 1600, a value of 100 gives 100*800/1600 = 50. This
    /// uses the per-axis ratio, whereas the pushed matrix uses the smaller of the two ratios.
    /// </summary>
    public static float ScaleWidth(float value)
    {
        if (!ScaleEnabled)
        {
            return (value);
        }

        else
        {
            value = value * ReferenceWidth/((float)Screen.width);

		    return (value);
        }
    }

    public static float ScaleWidthSecondary(float value)
    {
        if (!ScaleEnabled)
        {
            return (value);
        }

        else
        {
        value = value*ReferenceWidth/((float)Screen.width);
		    return (value);
        }
    }

    /// <summary>
    /// Performs the same computation as PushScaledMatrix. The 1458 and 385 variants below differ
    /// only in how the aspect test is written, not in the resulting matrix.
    /// </summary>
    public static void PushScaledMatrixBase647()
    {
        if (ScaleEnabled)
        {
            matrixStack.Add(GUI.matrix);
            Matrix4x4 svMat = new Matrix4x4();
            svMat = GUI.matrix;

            var screenAspect = (float)Screen.width / (float)Screen.height;
            var guiAspect = (float)ReferenceWidth / (float)ReferenceHeight;
            var scaleMult = 1f;

            Vector3 scale = Vector3.zero;

            if (screenAspect < guiAspect)
                scaleMult = (float)Screen.width / ReferenceWidth;
            else
                scaleMult = (float)Screen.height / ReferenceHeight;

            svMat.SetTRS(scale, Quaternion.identity, Vector3.one * scaleMult);
            GUI.matrix *= svMat;
        }
    }

    public static void PushScaledMatrixBase1458()
    {
        if (ScaleEnabled)
        {
            matrixStack.Add(GUI.matrix);
            Matrix4x4 svMat = new Matrix4x4();

            float screenAspect = (float)Screen.width / (float)Screen.height;
            float scaleMult;

            if (screenAspect < ReferenceWidth / ReferenceHeight)
                scaleMult = (float)Screen.width / ReferenceWidth;
            else
                scaleMult = (float)Screen.height / ReferenceHeight;

            svMat.SetTRS(Vector3.zero, Quaternion.identity, Vector3.one * scaleMult);
            GUI.matrix *= svMat;
        }
    }

    public static void PushScaledMatrixBase385()
    {
        if (ScaleEnabled)
        {
            matrixStack.Add(GUI.matrix);
            Matrix4x4 svMat = new Matrix4x4();

            float screenAspect = (float)Screen.width / (float)Screen.height;
            float scaleMult = screenAspect < ReferenceWidth / ReferenceHeight
                ? (float)Screen.width / ReferenceWidth
                : (float)Screen.height / ReferenceHeight;

            svMat.SetTRS(Vector3.zero, Quaternion.identity, Vector3.one * scaleMult);
            GUI.matrix *= svMat;
        }
    }

    /// <summary>
    /// Must follow a matching push made while the flag was true. If the list is empty, indexing at
    /// Count - 1 throws ArgumentOutOfRangeException. The other Pop variants behave identically.
    /// </summary>
    public static void PopScaledMatrix()
    {
        if (ScaleEnabled)
        {
            GUI.matrix = matrixStack[matrixStack.Count - 1];
            matrixStack.RemoveAt(matrixStack.Count - 1);
        }
    }

    public static void PopScaledMatrixChecked()
    {
        if (ScaleEnabled)
        {
            int last = matrixStack.Count - 1;
            GUI.matrix = matrixStack[last];
            matrixStack.RemoveAt(last);
        }
    }

    public static void PopScaledMatrixRestore()
    {
        if (!ScaleEnabled)
        {
            return;
        }
        GUI.matrix = matrixStack[matrixStack.Count - 1];
        matrixStack.RemoveAt(matrixStack.Count - 1);
    }

    public static void PopScaledMatrixFinal()
    {
        if (ScaleEnabled)
        {
            int top = matrixStack.Count - 1;
            GUI.matrix = matrixStack[top];
            matrixStack.RemoveAt(top);
        }
    }

    /// <summary>
    /// This and the following width variants return the same result as ScaleWidth.
    /// value*ReferenceWidth is already a float, so the int Screen.width is promoted and no integer
    /// division occurs.
    /// </summary>
    public static float ScaleWidthThird(float value)
    {
        if (!ScaleEnabled)
            return value;
        return value * ReferenceWidth / Screen.width;
    }

    public static float ScaleWidthFourth(float value)
    {
        if (ScaleEnabled)
        {
            value = value * ReferenceWidth / (float)Screen.width;
        }
        return value;
    }

    public static float ScaleWidthFifth(float value)
    {
        return ScaleEnabled ? value * ReferenceWidth / Screen.width : value;
    }

    public static float ScaleWidthSixth(float value)
    {
        if (!ScaleEnabled)
        {
            return value;
        }
        float screenWidth = Screen.width;
        return value * ReferenceWidth / screenWidth;
    }

    public static float ScaleWidthSeventh(float value)
    {
        if (ScaleEnabled)
            value = value * ReferenceWidth / Screen.width;
        return value;
    }

    public static float ScaleWidthEighth(float value)
    {
        if (!ScaleEnabled)
        {
            return value;
        }
        value = value * ReferenceWidth / (float)Screen.width;
        return value;
    }

    public static float ScaleWidthNinth(float value)
    {
        float result = value;
        if (ScaleEnabled)
        {
            result = result * ReferenceWidth / Screen.width;
        }
        return result;
    }

    /// <summary>
    /// Vertical counterpart of ScaleWidth. For example, with a reference height of 600 and a screen
    /// height of 1200, a value of 60 gives 30.
    /// </summary>
    public static float ScaleHeight(float value)
    {
        if (!ScaleEnabled)
        {
            return (value);
        }

        else
        {
            value = value * ReferenceHeight/((float)Screen.height);

		    return (value);
        }
    }

    /// <summary>
    /// This and the following height variants compute the same value as ScaleHeight, differing only
    /// in syntax.
    /// </summary>
    public static float ScaleHeightSecondary(float value)
    {
        if (!ScaleEnabled)
            return value;
        return value * ReferenceHeight / Screen.height;
    }

    public static float ScaleHeightThird(float value)
    {
        if (ScaleEnabled)
        {
            value = value * ReferenceHeight / (float)Screen.height;
        }
        return value;
    }

    public static float ScaleHeightFourth(float value)
    {
        return ScaleEnabled ? value * ReferenceHeight / Screen.height : value;
    }

    public static float ScaleHeightFifth(float value)
    {
        if (!ScaleEnabled)
        {
            return value;
        }
        float screenHeight = Screen.height;
        return value * ReferenceHeight / screenHeight;
    }

    public static float ScaleHeightSixth(float value)
    {
        if (ScaleEnabled)
            value = value * ReferenceHeight / Screen.height;
        return value;
    }

    public static float ScaleHeightSeventh(float value)
    {
        float result = value;
        if (ScaleEnabled)
        {
            result = result * ReferenceHeight / Screen.height;
        }
        return result;
    }

    /// <summary>
    /// Holds saved matrices in push order, and the last element is the one the next pop restores.
    /// The field is static and shared by every push and pop variant, so nesting spans all callers.
    /// </summary>
    private static List<Matrix4x4> matrixStack = new List<Matrix4x4>();
}
