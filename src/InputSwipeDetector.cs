/*
 * Turns a horizontal swipe of the first touch into a car change on the UISelectCar attached to the
 * same object. The start point is saved on Began and compared on Ended. Only the x distance
 * counts, and it must exceed minSwipeDistX pixels.
 */
using UnityEngine;

public class InputSwipeDetector : MonoBehaviour
{
    public float minSwipeDistY = 28;
    public float minSwipeDistX = 28;
    private Vector2 startPos;

    void Update()
    {

        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            // Moved, Stationary and Canceled phases are ignored, so a cancelled touch never
            // triggers a change.
            switch (touch.phase)
            {
                //记录开始触摸位置
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;

                //触摸结束，判断位置，进行操作
                case TouchPhase.Ended:
                    //在水平方向，则为左右滑动
                    Vector3 touchDeltaPosition = new Vector3(touch.position.x, 0f, 0f) - new Vector3(startPos.x, 0f, 0f);

                    if (touchDeltaPosition.magnitude > minSwipeDistX)
                    {
                        // Example: starting at x 100 and ending at x 60 gives a distance of 40,
                        // which exceeds 28; the sign is -1, so OnClickChangeCar(false) runs.
                        float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
                        if (swipeValue > 0)//右滑
                            GetComponent<UISelectCar>().OnClickChangeCar(true);

                        else if (swipeValue < 0)//左滑
                            GetComponent<UISelectCar>().OnClickChangeCar(false);
                    }

                    break;
            }
        }
    }
}
