/*
 * Shakes the main camera around a fixed rest position. ShakeFor adds this component on first use
 * and restarts the timer. Update then offsets the camera by two fading sine waves and restores the
 * rest position when the time runs out.
 */
using UnityEngine;

/// <summary>
/// 镜头震动：挂在主摄像机上，震动结束后回到原位
/// </summary>
public class CameraShake : MonoBehaviour
{
    private Vector3 originPos;
    private float totalTime;
    private float shakeTime;
    private float shakeAmount;

    /// <summary>
    /// 主摄像机震动time秒，幅度amount
    /// </summary>
    public static void ShakeFor(float time, float amount)
    {
        GameObject cameraObj = Camera.main.gameObject;
        CameraShake shake = cameraObj.GetComponent<CameraShake>();
        if (shake == null)
        {
            shake = cameraObj.AddComponent<CameraShake>();
            // The rest position is recorded only when the component is first added, so every later
            // shake returns to that spot.
            shake.originPos = cameraObj.transform.localPosition;
        }
        shake.totalTime = time;
        shake.shakeTime = time;
        shake.shakeAmount = amount;
    }

    private void Update()
    {
        if (shakeTime <= 0)
        {
            return;
        }
        shakeTime -= Time.deltaTime;
        if (shakeTime <= 0)
        {
            transform.localPosition = originPos;
            return;
        }
        //幅度随时间衰减
        float amount = shakeAmount * shakeTime / totalTime;
        float passTime = totalTime - shakeTime;
        transform.localPosition = originPos + new Vector3(amount * Mathf.Sin(passTime * 60f), amount * Mathf.Sin(passTime * 47f), 0);
    }
}
