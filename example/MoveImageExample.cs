using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// TestMoveImage (the drag-to-move image control that no scene holds) on its own: an image under a panel gets a
/// begin-drag, drags and an end-drag, as the EventSystem sends them to the object under the pointer, and the frames run
/// until the image has followed. Prints where the image is.
/// </summary>
public static class MoveImageExample
{
    public static int Run(TextWriter output = null)
    {
        output = output ?? Console.Out;
        EngineHost.Reset();
        GameObject panel = new GameObject("panel");
        GameObject image = new GameObject("image");
        image.transform.SetParent(panel.transform);
        image.AddComponent<TestMoveImage>();

        Vector2[] pointer = { new Vector2(100, 100), new Vector2(150, 120), new Vector2(220, 160), new Vector2(300, 200) };
        Say(output, "start", image);
        image.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData { position = pointer[0] });
        for (int i = 1; i < pointer.Length - 1; i++)
        {
            Frames(3);
            image.GetComponent<IDragHandler>().OnDrag(new PointerEventData { position = pointer[i] });
        }
        Frames(3);
        image.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData { position = pointer[pointer.Length - 1] });
        Say(output, "end-drag", image);
        for (int second = 1; second <= 6; second++)
        {
            Frames(30);
            Say(output, second + " s later", image);
        }
        return 0;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.Step(1f / 30f);
    }

    static void Say(TextWriter output, string when, GameObject image)
    {
        Vector2 at = ((RectTransform)image.transform).anchoredPosition;
        output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: image at ({1:0.#}, {2:0.#})", when, at.x, at.y));
    }
}
