using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller for the global Animation Effects
/// </summary>
public class UIAnimation : MonoBehaviour {
    /// <summary>
    /// Which function to set
    /// </summary>
    public enum RotationDirection
    {
        /// <summary>
        /// Only Left and Down/Right are read: rotation treats every value but Left as clockwise,
        /// and line moves handle Down and Right only.
        /// </summary>
        Left,
        Right,
        Up,
        Down        
    }; 

    /// <summary>
    /// Change Color On UI Effect
    /// </summary>
    [System.Serializable]
    public class ColorAnimation
    {
        /// <summary>
        /// Colors
        /// </summary>
        public Color[] color;

        /// <summary>
        /// Image
        /// </summary>
        public Image image;

        /// <summary>
        /// Current Index
        /// </summary>
        [HideInInspector]
        public int currentIndex;

        /// <summary>
        /// Next Index
        /// </summary>
        [HideInInspector]
        public int nextIndex;

        /// <summary>
        /// Timer
        /// </summary>
        [HideInInspector]
        public float timer;

        /// <summary>
        /// Time to change color, Done consecutively
        /// </summary>
        public float changeColourTime = 2f;
    }

    /// <summary>
    /// Scales via UI
    /// </summary>
    [System.Serializable]
    public class ScaleAnimation
    {
        /// <summary>
        /// Scale Values
        /// </summary>
        public Vector3[] scaleValue;

        /// <summary>
        /// Image
        /// </summary>
        public Image image;

        /// <summary>
        /// Current Index
        /// </summary>
        [HideInInspector]
        public int currentIndex;

        /// <summary>
        /// Next Index
        /// </summary>
        [HideInInspector]
        public int nextIndex;

        /// <summary>
        /// Timer
        /// </summary>
        [HideInInspector]
        public float timer;

        /// <summary>
        /// Time to change scale, Done consecutively
        /// </summary>
        public float changeColourTime = 2f;
    }

    /// <summary>
    /// Moves Various Images Or Lines
    /// </summary>
    [System.Serializable]
    public class MoveLinesEffect
    {
        /// <summary>
        /// Image
        /// </summary>
        public Image image;

        /// <summary>
        /// The direction where the lines should be moved towards
        /// </summary>
        public RotationDirection direction;

        /// <summary>
        /// Timer checker, for when it should activate after
        /// </summary>
        [HideInInspector]
        public float timer;

        /// <summary>
        /// After how long then should the lined be activated
        /// </summary>
        public float delayTime;
    }

    //UI Class Components
    /// <summary>
    /// Changes the color.
    /// </summary>
    public ColorAnimation[] changeColor;
    /// <summary>
    /// The scale animation.
    /// </summary>
    public ScaleAnimation[] scaleAnimation;
    /// <summary>
    /// The rotate animation.
    /// </summary>
    [System.Serializable]
    public class RotateAnimation
    {
        /// <summary>
        /// The direction.
        /// </summary>
        public RotationDirection direction;
        /// <summary>
        /// The object to rotate.
        /// </summary>
        public Transform[] objectToRotate;
        /// <summary>
        /// The speed.
        /// </summary>
        public float speed;
    }
    /// <summary>
    /// The rotate animation.
    /// </summary>
    public RotateAnimation[] rotateAnimation;
    /// <summary>
    /// Moves the lines effect.
    /// </summary>
    public MoveLinesEffect[] moveLines;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
        for (int i = 0; i < changeColor.Length; i++)
        {
            // Each colour cycle needs at least one colour; with one colour both indices are 0 and
            // it stays constant.
            changeColor[i].nextIndex = (changeColor[i].currentIndex + 1) % changeColor[i].color.Length;
        }
        for (int i = 0; i < scaleAnimation.Length; i++)
        {
            // With three scales starting at index 0, the first blend runs from scale 0 towards
            // scale 1.
            scaleAnimation[i].nextIndex = (scaleAnimation[i].currentIndex + 1) % scaleAnimation[i].scaleValue.Length;
        }
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
        // Serialized arrays are usually empty rather than null, so these checks mostly let empty
        // arrays through to loops that do nothing.
        if (changeColor != null)
        {
            UpdateRandomColor();
        }

        if (rotateAnimation != null)
        {
            RotateObject();
        }

        if (scaleAnimation != null)
        {
            UpdateRandomScale();
        }

        if (moveLines != null)
        {
            MoveLinesRandomly();
        }
    }

    /// <summary>
    /// Updates the random color.
    /// </summary>
    void UpdateRandomColor()
    {
        for (int i = 0; i < changeColor.Length; i++)
        {
            //Update Timer
            changeColor[i].timer += Time.deltaTime;

            //Colour Transition
            if (changeColor[i].timer > changeColor[i].changeColourTime)
            {
                // Advances one step and wraps: with three colours the order is 0, 1, 2, 0.
                changeColor[i].currentIndex = (changeColor[i].currentIndex + 1) % changeColor[i].color.Length;
                changeColor[i].nextIndex = (changeColor[i].currentIndex + 1) % changeColor[i].color.Length;
                // The timer resets to zero, so any overshoot beyond changeColourTime is dropped
                // each step.
                changeColor[i].timer = 0f;
            }

            //Change Colour
            changeColor[i].image.color = Color.Lerp(changeColor[i].color[changeColor[i].currentIndex], changeColor[i].color[changeColor[i].nextIndex],(changeColor[i].timer / changeColor[i].changeColourTime));
        }
    }

    /// <summary>
    /// Updates the random scale.
    /// </summary>
    void UpdateRandomScale()
    {
        for (int i = 0; i < scaleAnimation.Length; i++)
        {
            //Update Timer
            scaleAnimation[i].timer += Time.deltaTime;

            //Scale Transition
            if (scaleAnimation[i].timer > scaleAnimation[i].changeColourTime)
            {
                // Advances one scale step and wraps like the colour cycle.
                scaleAnimation[i].currentIndex = (scaleAnimation[i].currentIndex + 1) % scaleAnimation[i].scaleValue.Length;
                scaleAnimation[i].nextIndex = (scaleAnimation[i].currentIndex + 1) % scaleAnimation[i].scaleValue.Length;
                scaleAnimation[i].timer = 0f;
            }

            //Change Scale
            scaleAnimation[i].image.transform.localScale = Vector3.Lerp(scaleAnimation[i].scaleValue[scaleAnimation[i].currentIndex], scaleAnimation[i].scaleValue[scaleAnimation[i].nextIndex], (scaleAnimation[i].timer / scaleAnimation[i].changeColourTime));
        }
    }

    /// <summary>
    /// Moves the lines randomly.
    /// </summary>
    void MoveLinesRandomly()
    {        
        // Each line waits its delayTime, then moves every frame.
        for (int i = 0; i < moveLines.Length; i++)
        {
            if (moveLines[i].timer > moveLines[i].delayTime)
            {
                if (moveLines[i].direction == RotationDirection.Down)
                {
                    // Moves by 10 units per frame, so speed depends on frame rate.
                    moveLines[i].image.rectTransform.Translate(Vector3.down * 10f);
                    if (moveLines[i].image.rectTransform.position.y < -Screen.height)
                    {
                        Vector3 temp = moveLines[i].image.rectTransform.position;
                        // Wraps to 1.5 screen heights up, so on a 1920-high screen the line jumps
                        // to y 2880.
                        temp.y = Screen.height + (Screen.height / 2);
                        moveLines[i].image.rectTransform.position = temp;                        
                    }
                }
                else if (moveLines[i].direction == RotationDirection.Right)
                {
                    // Moves along local down, which appears rightward only if the image is
                    // rotated; the wrap checks the x position.
                    moveLines[i].image.rectTransform.Translate(Vector3.up * -10f);
                    if (moveLines[i].image.rectTransform.position.x > Screen.width)
                    {
                        Vector3 temp = moveLines[i].image.rectTransform.position;
                        // Wraps to 1.5 screen widths left, so on a 1080-wide screen the line jumps
                        // to x -1620.
                        temp.x = -Screen.width - (Screen.width / 2);
                        moveLines[i].image.rectTransform.position = temp;  
                    }
                }
            }
            else
            {
                moveLines[i].timer += Time.deltaTime;
            }            
        }
    }

    /// <summary>
    /// Rotates the object.
    /// </summary>
    void RotateObject()
    {
        for (int i = 0; i < rotateAnimation.Length; i++)
        {
            if (rotateAnimation[i].direction == RotationDirection.Left)
            {
                for (int j = 0; j < rotateAnimation[i].objectToRotate.Length; j++)
                {
                    // Rotates by speed degrees per frame, so spin rate depends on frame rate.
                    rotateAnimation[i].objectToRotate[j].Rotate(Vector3.forward * rotateAnimation[i].speed);
                }
            }
            else
            {
                for (int j = 0; j < rotateAnimation[i].objectToRotate.Length; j++)
                {
                    rotateAnimation[i].objectToRotate[j].Rotate(-Vector3.forward * rotateAnimation[i].speed);
                }
            }
        }
    }
}
