/*
 * Animates color properties of MAUI controls by blending each red, green, blue and alpha channel
 * from the property's value at call time toward a target color. Every method follows the same
 * steps. It reads the start value by reflection on a named property, then aborts any running
 * animation on that control under the property's handle. It then builds a per-frame callback that
 * writes the blended color back by reflection and starts it with the control's Animate. The
 * returned task is completed only by Animate's finished callback, with the flag that callback
 * passes. Handles are per property, so tweens of different properties on one control can run
 * together, while a new tween of the same property stops the one already running.
 */
using System.Reflection;

namespace Microsoft.Maui.Controls;

/// <summary>
/// Button tweens for background, text and border color. Because the namespace is
/// Microsoft.Maui.Controls, these extension methods are in scope in any file that already imports
/// that namespace. They bind only when the receiver's static type is Button or derives from it.
/// </summary>
public static class ColorAnimationExtensions_Button
{
    /// <summary>
    /// Starts a background tween and returns at once; await the task to wait for the end. With the
    /// defaults a frame is requested about every 16 ms over 250 ms, roughly 15 frames. With length
    /// 500 it is about 31 frames. A null button throws NullReferenceException at GetType before
    /// anything is set up.
    /// </summary>
    public static Task BackgroundColorTo(this Button button, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        // Only the finished callback handed to Animate below completes this source. Creating it
        // here, or just before Animate as the other methods do, behaves the same.
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        // The start color is read once, at call time. If an earlier run is stopped partway, the
        // new tween starts from whatever color that run had reached, so there is no jump. A
        // property with no color set starts from transparent.
        Color currentColor = (Color)button.GetType().GetProperty("BackgroundColor").GetValue(button) ?? Colors.Transparent;

        // AbortAnimation looks the handle up on this button only, so a tween with the same handle
        // name running on another control is left alone.
        if (button.AnimationIsRunning("BackgroundColorAnimation"))
            button.AbortAnimation("BackgroundColorAnimation");

        // The callback gets v, the eased progress, and sets each channel to start + (target −
        // start) × v. Example: from transparent (0, 0, 0, 0) to opaque red (1, 0, 0, 1), v = 0.5
        // gives (0.5, 0, 0, 0.5), a half-transparent red. At v = 0 the start color comes back, and
        // at v = 1 the target.
        var colorAnimation = new Animation((v) =>
        {
            // The property is looked up by name again on every frame rather than once. toColor's
            // channels are also read on every frame, so a null target fails inside the frame
            // callback and not at the call.
            button.GetType().GetProperty("BackgroundColor").SetValue(button, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // The finished callback's second argument becomes the task result. rate, length and easing
        // are passed to Animate unchanged, and easing may be null. With Easing.CubicIn, v at half
        // the length is 0.5³ = 0.125, so the color is only an eighth of the way to the target.
        button.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        // The task is returned before the animation finishes; awaiting it resumes only after the
        // finished callback has set its result.
        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween on its own handle, so it can run at the same time as a background or border
    /// tween on the same button.
    /// </summary>
    public static Task TextColorTo(this Button button, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        // The cast gives null when the property holds no color, and ?? turns that into
        // transparent. The text then blends from invisible toward the target rather than from
        // whatever color it was shown in. A value of another type would throw InvalidCastException
        // here.
        Color currentColor = (Color)button.GetType().GetProperty("TextColor").GetValue(button) ?? Colors.Transparent;

        // Aborting after the read means any partly blended color from a stopped text tween has
        // become the start value read just above.
        if (button.AnimationIsRunning("TextColorAnimation"))
            button.AbortAnimation("TextColorAnimation");

        // Same channel-by-channel blend as the background tween; only the property written
        // differs.
        var colorAnimation = new Animation((v) =>
        {
            button.GetType().GetProperty("TextColor").SetValue(button, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // Created after the old run was aborted and the new animation built; nothing completes it
        // before Animate starts.
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // A later TextColorTo call on this same button aborts this run through the check above,
        // since both use the "TextColorAnimation" handle.
        button.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Border color tween on Button under the "BorderColorAnimation" handle. A button with no
    /// border color blends from transparent, so the border's alpha rises from 0 toward the target's
    /// alpha.
    /// </summary>
    public static Task BorderColorTo(this Button button, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        // Same null-to-transparent rule as the other tweens, applied to BorderColor.
        Color currentColor = (Color)button.GetType().GetProperty("BorderColor").GetValue(button) ?? Colors.Transparent;

        if (button.AnimationIsRunning("BorderColorAnimation"))
            button.AbortAnimation("BorderColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            // Written on every frame. Example at v = 0.25 from black (0, 0, 0, 1) to white (1, 1,
            // 1, 1): (0.25, 0.25, 0.25, 1), a dark grey, with alpha unchanged because both ends
            // have alpha 1.
            button.GetType().GetProperty("BorderColor").SetValue(button, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // Starting this replaces only a running border tween; background and text tweens on the
        // same button keep going.
        button.Animate("BorderColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// Entry tweens for background, text and placeholder color. They use the same handle names as the
/// Button ones, but handles are matched per control, so an Entry and a Button can animate their
/// backgrounds at once without stopping each other.
/// </summary>
public static class ColorAnimationExtensions_Entry
{
    /// <summary>
    /// Same steps as the Button background tween. The start value is read before any running tween
    /// is aborted, so a restarted tween continues from the color already reached.
    /// </summary>
    public static Task BackgroundColorTo(this Entry entry, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)entry.GetType().GetProperty("BackgroundColor").GetValue(entry) ?? Colors.Transparent;

        // Stops only this entry's background tween; its text and placeholder tweens are not
        // touched.
        if (entry.AnimationIsRunning("BackgroundColorAnimation"))
            entry.AbortAnimation("BackgroundColorAnimation");

        // The closure captures the start and target colors once. Changing BackgroundColor from
        // elsewhere during the run is overwritten by the next frame.
        var colorAnimation = new Animation((v) =>
        {
            entry.GetType().GetProperty("BackgroundColor").SetValue(entry, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // The task result is the second argument of Animate's finished callback.
        entry.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for Entry. A TextColor not set starts from transparent, so at v = 0.5
    /// toward opaque black the text is drawn at alpha 0.5.
    /// </summary>
    public static Task TextColorTo(this Entry entry, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)entry.GetType().GetProperty("TextColor").GetValue(entry) ?? Colors.Transparent;

        // Abort after the read, so a cut-short text tween hands its current color to this one as
        // the start.
        if (entry.AnimationIsRunning("TextColorAnimation"))
            entry.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            entry.GetType().GetProperty("TextColor").SetValue(entry, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The task completes only through this finished callback, when Animate calls it.
        entry.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Placeholder color tween for Entry under its own handle, independent of the text color tween
    /// even though both affect the entry's text area.
    /// </summary>
    public static Task PlaceholderColorTo(this Entry entry, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        // A placeholder with no color set starts from transparent.
        Color currentColor = (Color)entry.GetType().GetProperty("PlaceholderColor").GetValue(entry) ?? Colors.Transparent;

        if (entry.AnimationIsRunning("PlaceholderColorAnimation"))
            entry.AbortAnimation("PlaceholderColorAnimation");

        // Each frame writes PlaceholderColor with the same linear blend in red, green, blue and
        // alpha.
        var colorAnimation = new Animation((v) =>
        {
            entry.GetType().GetProperty("PlaceholderColor").SetValue(entry, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // Awaiting the returned task waits for Animate's finished callback for this placeholder
        // tween.
        entry.Animate("PlaceholderColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// Editor tweens for background, text and placeholder color, built exactly like the Entry ones. The
/// handles are matched on the editor instance only.
/// </summary>
public static class ColorAnimationExtensions_Editor
{
    /// <summary>
    /// Background tween for Editor. A null editor throws NullReferenceException at GetType; an
    /// unset background starts from transparent.
    /// </summary>
    public static Task BackgroundColorTo(this Editor editor, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)editor.GetType().GetProperty("BackgroundColor").GetValue(editor) ?? Colors.Transparent;

        // A second BackgroundColorTo call on the same editor stops the first, and the new run
        // starts from the color the first had reached.
        if (editor.AnimationIsRunning("BackgroundColorAnimation"))
            editor.AbortAnimation("BackgroundColorAnimation");

        // Blend example from opaque white (1, 1, 1, 1) to opaque blue (0, 0, 1, 1) at v = 0.75:
        // (0.25, 0.25, 1, 1).
        var colorAnimation = new Animation((v) =>
        {
            editor.GetType().GetProperty("BackgroundColor").SetValue(editor, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // The task result is the second argument of Animate's finished callback, as in every
        // method here.
        editor.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for Editor under "TextColorAnimation", separate from the background and
    /// placeholder handles.
    /// </summary>
    public static Task TextColorTo(this Editor editor, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)editor.GetType().GetProperty("TextColor").GetValue(editor) ?? Colors.Transparent;

        if (editor.AnimationIsRunning("TextColorAnimation"))
            editor.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            editor.GetType().GetProperty("TextColor").SetValue(editor, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // rate and length go to Animate unchanged; a length of 0 means no time for intermediate
        // frames.
        editor.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Placeholder color tween for Editor; an unset placeholder color starts from transparent.
    /// </summary>
    public static Task PlaceholderColorTo(this Editor editor, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)editor.GetType().GetProperty("PlaceholderColor").GetValue(editor) ?? Colors.Transparent;

        if (editor.AnimationIsRunning("PlaceholderColorAnimation"))
            editor.AbortAnimation("PlaceholderColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            editor.GetType().GetProperty("PlaceholderColor").SetValue(editor, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // Completes the returned task from the finished callback of this placeholder run.
        editor.Animate("PlaceholderColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// SearchBar tweens for background, text and placeholder color, following the same read, abort,
/// blend and animate order as the other controls.
/// </summary>
public static class ColorAnimationExtensions_SearchBar
{
    /// <summary>
    /// Background tween for SearchBar; the start color is taken once, before any running background
    /// tween is stopped.
    /// </summary>
    public static Task BackgroundColorTo(this SearchBar searchBar, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)searchBar.GetType().GetProperty("BackgroundColor").GetValue(searchBar) ?? Colors.Transparent;

        // Only this search bar's background handle is checked; its text and placeholder tweens
        // keep running.
        if (searchBar.AnimationIsRunning("BackgroundColorAnimation"))
            searchBar.AbortAnimation("BackgroundColorAnimation");

        // Linear per-channel blend, so the task finishes with the property at the target color
        // only if the run reaches v = 1 and is not stopped early.
        var colorAnimation = new Animation((v) =>
        {
            searchBar.GetType().GetProperty("BackgroundColor").SetValue(searchBar, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        searchBar.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for SearchBar. A TextColor not set starts from transparent.
    /// </summary>
    public static Task TextColorTo(this SearchBar searchBar, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)searchBar.GetType().GetProperty("TextColor").GetValue(searchBar) ?? Colors.Transparent;

        if (searchBar.AnimationIsRunning("TextColorAnimation"))
            searchBar.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            searchBar.GetType().GetProperty("TextColor").SetValue(searchBar, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The finished callback sets the task result from its second argument.
        searchBar.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Placeholder color tween for SearchBar, independent of the text tween because it uses its own
    /// handle.
    /// </summary>
    public static Task PlaceholderColorTo(this SearchBar searchBar, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)searchBar.GetType().GetProperty("PlaceholderColor").GetValue(searchBar) ?? Colors.Transparent;

        if (searchBar.AnimationIsRunning("PlaceholderColorAnimation"))
            searchBar.AbortAnimation("PlaceholderColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            // Each frame reflects on PlaceholderColor by name and writes the blended color.
            searchBar.GetType().GetProperty("PlaceholderColor").SetValue(searchBar, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The returned task waits for this placeholder run's finished callback.
        searchBar.Animate("PlaceholderColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// Color tweens for Label. With no color set, HighlightedColorTo starts from black and the others
/// from transparent.
/// </summary>
public static class ColorAnimationExtensions_Label
{
    /// <summary>
    /// Background tween for Label. An unset background starts from transparent, so a fade to an
    /// opaque color first shows the label on a faint tint that thickens as alpha rises.
    /// </summary>
    public static Task BackgroundColorTo(this Label label, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)label.GetType().GetProperty("BackgroundColor").GetValue(label) ?? Colors.Transparent;

        // Stops only this label's background tween, after its reached color has been read as the
        // new start.
        if (label.AnimationIsRunning("BackgroundColorAnimation"))
            label.AbortAnimation("BackgroundColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            label.GetType().GetProperty("BackgroundColor").SetValue(label, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // The task result is the second argument of the finished callback.
        label.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for Label. The cast to Color throws InvalidCastException if the property
    /// holds another type, and null becomes transparent.
    /// </summary>
    public static Task TextColorTo(this Label label, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)label.GetType().GetProperty("TextColor").GetValue(label) ?? Colors.Transparent;

        if (label.AnimationIsRunning("TextColorAnimation"))
            label.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            label.GetType().GetProperty("TextColor").SetValue(label, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // A later TextColorTo on the same label aborts this run, since both use the same handle.
        label.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Unlike the other tweens, this one starts from black when the property has no color set.
    /// </summary>
    public static Task HighlightedColorTo(this Label label, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        // This is the only method here that checks its receiver; the others reach GetType on a
        // null control and throw NullReferenceException instead.
        if (label == null)
            throw new ArgumentNullException(nameof(label));

        // The pattern match falls back to black both when the value is null and when it is not a
        // Color, where the other tweens would throw on the cast.
        if (!(label.GetType().GetProperty("HighlightedColor").GetValue(label) is Color currentColor))
        {
            // Default color is black when nothing set.
            currentColor = Colors.Black;
        }

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        // Aborted after the start value was taken, as in the other tweens, so a restarted
        // highlight tween continues from the color already reached.
        if (label.AnimationIsRunning("HighlightedColorAnimation"))
            label.AbortAnimation("HighlightedColorAnimation");
        // This Animate overload takes the frame callback directly instead of a prebuilt Animation;
        // the blend and finished handling are the same as in the other methods.
        label.Animate("HighlightedColorAnimation",
            (v) =>
            {
                // Example from the black default (0, 0, 0, 1) to opaque yellow (1, 1, 0, 1) at v =
                // 0.5: (0.5, 0.5, 0, 1), an olive tone.
                label.GetType().GetProperty("HighlightedColor").SetValue(label, Color.FromRgba(
                    currentColor.Red + ((toColor.Red - currentColor.Red) * v),
                    currentColor.Green + ((toColor.Green - currentColor.Green) * v),
                    currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
                    currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
            },
            rate,
            length,
            easing,
            (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }

}

/// <summary>
/// Picker tweens for background, text, title and placeholder color, each under its own handle so
/// all four can run on one picker at once.
/// </summary>
public static class ColorAnimationExtensions_Picker
{
    /// <summary>
    /// Background tween for Picker; an unset background starts from transparent.
    /// </summary>
    public static Task BackgroundColorTo(this Picker picker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)picker.GetType().GetProperty("BackgroundColor").GetValue(picker) ?? Colors.Transparent;

        // Only this picker's background handle is aborted.
        if (picker.AnimationIsRunning("BackgroundColorAnimation"))
            picker.AbortAnimation("BackgroundColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            picker.GetType().GetProperty("BackgroundColor").SetValue(picker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        picker.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for Picker. The selected-item text blends from its current color, or from
    /// transparent if none is set.
    /// </summary>
    public static Task TextColorTo(this Picker picker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)picker.GetType().GetProperty("TextColor").GetValue(picker) ?? Colors.Transparent;

        if (picker.AnimationIsRunning("TextColorAnimation"))
            picker.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            picker.GetType().GetProperty("TextColor").SetValue(picker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        picker.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Title color tween for Picker. A TitleColor not set starts from transparent.
    /// </summary>
    public static Task TitleColorTo(this Picker picker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        // The title color is read by reflection like the others, before any running title tween is
        // stopped.
        Color currentColor = (Color)picker.GetType().GetProperty("TitleColor").GetValue(picker) ?? Colors.Transparent;

        if (picker.AnimationIsRunning("TitleColorAnimation"))
            picker.AbortAnimation("TitleColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            picker.GetType().GetProperty("TitleColor").SetValue(picker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The finished callback sets the task result from its second argument.
        picker.Animate("TitleColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Placeholder color tween for Picker. A run under "PlaceholderColorAnimation" replaces only a
    /// running placeholder tween on this picker.
    /// </summary>
    public static Task PlaceholderColorTo(this Picker picker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)picker.GetType().GetProperty("PlaceholderColor").GetValue(picker) ?? Colors.Transparent;

        if (picker.AnimationIsRunning("PlaceholderColorAnimation"))
            picker.AbortAnimation("PlaceholderColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            // Reflects on PlaceholderColor by name on every frame and writes the blended color.
            picker.GetType().GetProperty("PlaceholderColor").SetValue(picker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        picker.Animate("PlaceholderColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// DatePicker tweens for background, text and title color, with the same steps as the other
/// controls.
/// </summary>
public static class ColorAnimationExtensions_DatePicker
{
    /// <summary>
    /// Background tween for DatePicker; a null picker throws NullReferenceException at GetType.
    /// </summary>
    public static Task BackgroundColorTo(this DatePicker datePicker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)datePicker.GetType().GetProperty("BackgroundColor").GetValue(datePicker) ?? Colors.Transparent;

        if (datePicker.AnimationIsRunning("BackgroundColorAnimation"))
            datePicker.AbortAnimation("BackgroundColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            datePicker.GetType().GetProperty("BackgroundColor").SetValue(datePicker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // The returned task follows Animate's finished callback for this background run.
        datePicker.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for DatePicker; an unset text color starts from transparent.
    /// </summary>
    public static Task TextColorTo(this DatePicker datePicker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)datePicker.GetType().GetProperty("TextColor").GetValue(datePicker) ?? Colors.Transparent;

        if (datePicker.AnimationIsRunning("TextColorAnimation"))
            datePicker.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            datePicker.GetType().GetProperty("TextColor").SetValue(datePicker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        datePicker.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Title color tween for DatePicker. Reading and writing both go through reflection on
    /// TitleColor of the runtime type, so any exception from that lookup is thrown at the call and
    /// not from the task.
    /// </summary>
    public static Task TitleColorTo(this DatePicker datePicker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)datePicker.GetType().GetProperty("TitleColor").GetValue(datePicker) ?? Colors.Transparent;

        if (datePicker.AnimationIsRunning("TitleColorAnimation"))
            datePicker.AbortAnimation("TitleColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            datePicker.GetType().GetProperty("TitleColor").SetValue(datePicker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The task result is the second argument of the finished callback.
        datePicker.Animate("TitleColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// TimePicker tweens for background, text and title color, built like the DatePicker ones.
/// </summary>
public static class ColorAnimationExtensions_TimePicker
{
    /// <summary>
    /// Background tween for TimePicker; the start value is read before a running background tween
    /// is aborted.
    /// </summary>
    public static Task BackgroundColorTo(this TimePicker timePicker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)timePicker.GetType().GetProperty("BackgroundColor").GetValue(timePicker) ?? Colors.Transparent;

        if (timePicker.AnimationIsRunning("BackgroundColorAnimation"))
            timePicker.AbortAnimation("BackgroundColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            timePicker.GetType().GetProperty("BackgroundColor").SetValue(timePicker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // The finished callback sets the returned task's result.
        timePicker.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for TimePicker under "TextColorAnimation".
    /// </summary>
    public static Task TextColorTo(this TimePicker timePicker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)timePicker.GetType().GetProperty("TextColor").GetValue(timePicker) ?? Colors.Transparent;

        if (timePicker.AnimationIsRunning("TextColorAnimation"))
            timePicker.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            timePicker.GetType().GetProperty("TextColor").SetValue(timePicker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        timePicker.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Title color tween for TimePicker; like the DatePicker version it reads TitleColor by
    /// reflection on the runtime type at the call.
    /// </summary>
    public static Task TitleColorTo(this TimePicker timePicker, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)timePicker.GetType().GetProperty("TitleColor").GetValue(timePicker) ?? Colors.Transparent;

        if (timePicker.AnimationIsRunning("TitleColorAnimation"))
            timePicker.AbortAnimation("TitleColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            timePicker.GetType().GetProperty("TitleColor").SetValue(timePicker, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // A later TitleColorTo on the same time picker aborts this run, since both use the same
        // handle.
        timePicker.Animate("TitleColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}

/// <summary>
/// RadioButton tweens for border, background and text color. Calls on a RadioButton receiver bind
/// to these overloads by its static type.
/// </summary>
public static class ColorAnimationExtensions_RadioButton
{
    /// <summary>
    /// Border tween for RadioButton; an unset border color starts from transparent.
    /// </summary>
    public static Task BorderColorTo(this RadioButton button, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)button.GetType().GetProperty("BorderColor").GetValue(button) ?? Colors.Transparent;

        if (button.AnimationIsRunning("BorderColorAnimation"))
            button.AbortAnimation("BorderColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            button.GetType().GetProperty("BorderColor").SetValue(button, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The task result is the second argument of the finished callback for this border run.
        button.Animate("BorderColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Background tween for RadioButton, independent of its border and text tweens.
    /// </summary>
    public static Task BackgroundColorTo(this RadioButton button, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();

        Color currentColor = (Color)button.GetType().GetProperty("BackgroundColor").GetValue(button) ?? Colors.Transparent;

        if (button.AnimationIsRunning("BackgroundColorAnimation"))
            button.AbortAnimation("BackgroundColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            button.GetType().GetProperty("BackgroundColor").SetValue(button, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        // Awaiting the returned task waits for the finished callback of this background run.
        button.Animate("BackgroundColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
    /// <summary>
    /// Text color tween for RadioButton; the blend starts from transparent when no text color is
    /// set.
    /// </summary>
    public static Task TextColorTo(this RadioButton button, Color toColor, uint rate = 16, uint length = 250, Easing easing = null)
    {
        Color currentColor = (Color)button.GetType().GetProperty("TextColor").GetValue(button) ?? Colors.Transparent;

        if (button.AnimationIsRunning("TextColorAnimation"))
            button.AbortAnimation("TextColorAnimation");

        var colorAnimation = new Animation((v) =>
        {
            button.GetType().GetProperty("TextColor").SetValue(button, Color.FromRgba(
            currentColor.Red + ((toColor.Red - currentColor.Red) * v),
            currentColor.Green + ((toColor.Green - currentColor.Green) * v),
            currentColor.Blue + ((toColor.Blue - currentColor.Blue) * v),
            currentColor.Alpha + ((toColor.Alpha - currentColor.Alpha) * v)));
        });

        TaskCompletionSource<bool> animationCompletionSource = new TaskCompletionSource<bool>();
        // The last tween here; like every other method it completes its task only through
        // Animate's finished callback.
        button.Animate("TextColorAnimation", colorAnimation, rate, length, easing, (v, c) => animationCompletionSource.SetResult(c));

        return animationCompletionSource.Task;
    }
}
