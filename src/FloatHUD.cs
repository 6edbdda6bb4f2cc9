/*
 * Shows a floating "+N Exp" label above a bot that rises, fades and then despawns itself. Init
 * places the label from the bot's world position, and Update moves and fades it each frame.
 */
using PririLix.Core.Modules;
using static PririLix.Messages.UI;
using UnityEngine;
using UnityEngine.UI;

public class FloatHUD : MonoBehaviour
{
    public Text Label;

    private RectTransform rect;
    private Camera cam;
    private CanvasScaler canvasScaler;

    public void Init(Transform bot, int value)
    {
        cam = Camera.main;
        rect = GetComponent<RectTransform>();
        canvasScaler = GetCanvasScaler.Request();

        rect.rotation = Quaternion.identity;
        rect.localScale = new Vector3(1, 1, 1);

        Vector3 targetPos = cam.WorldToScreenPoint(bot.position + new Vector3(0, 10, 0));
        // Converts screen pixels to canvas reference units by the width ratio; e.g. a reference
        // width of 1920 on a 960-pixel screen gives 2, so screen point (400, 300) becomes (800,
        // 600).
        float res = (canvasScaler.referenceResolution.x / Screen.width);
        targetPos.x *= res;
        targetPos.y *= res;

        rect.anchoredPosition = targetPos;

        Label.color = Color.white;
        Label.text = "+" + value + " Exp";
    }

    void Update()
    {
        if (!gameObject.activeSelf || rect == null) return;

        rect.anchoredPosition += new Vector2(0, 70) * Time.deltaTime;
        // Alpha drops by a fixed 0.005 per frame, so starting from white's 1 the label lasts about
        // 200 frames, whatever the frame rate.
        Label.color -= new Color(0, 0, 0, 0.005f);
        if (Label.color.a <= 0)
        {
            gameObject.Despawn();
        }
    }
}
