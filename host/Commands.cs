// The host's input: one command a line, as a player's touches and keys, and "show" to read the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PririLix.Host
{
    public class Commands
    {
        /// <summary>
        /// Printed after any line that can't be read and after an unknown command word, so the
        /// player always sees the accepted grammar again.
        /// </summary>
        public const string Help = "commands: press NAME [N] | drag NAME [N] to NAME [N] | slide NAME [N] VALUE | stick motion|rotation up|down|left|right|DEGREES SECONDS | swipe DX DY | key escape | wait SECONDS | show | quit";

        /// <summary>
        /// Every reply and report goes to this writer; Program passes Console.Out, so replies
        /// appear after the echoed "&gt; " line.
        /// </summary>
        readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Parsing uses the invariant culture, so "0.5" reads the same under any machine locale; a
        /// malformed number throws FormatException, which Execute turns into the help line.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>The active objects whose name or one of whose scripts' type name is the given name, in scene order.</summary>
        public static List<GameObject> Find(string name)
        {
            // Each object is tested once, so a name that matches both the object's name and one of
            // its script types still counts as one match.
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(g => g.name == name || g.GetComponents<Component>().Any(c => c.GetType().Name == name))
                .ToList();
        }

        /// <summary>The Nth (from 1) match of the name, or null with a line saying so.</summary>
        GameObject Element(string[] words, ref int at)
        {
            // Consumes the name word and advances the shared cursor, so the caller's next word
            // follows whatever this method took.
            var name = words[at++];
            var index = 1;
            // A number right after the name is taken as the index; any other word is left for the
            // caller. For "press Buy 3", at goes 1→2→3 and index becomes 3.
            if (at < words.Length && int.TryParse(words[at], out var n)) { index = n; at++; }
            var found = Find(name);
            // An index of 0, a negative index or one past the count all fall through to the
            // message and a null result.
            if (index >= 1 && index <= found.Count) return found[index - 1];
            output.WriteLine(found.Count == 0 ? "No element named " + name + "." : "There are " + found.Count + " elements named " + name + ", not " + index + ".");
            return null;
        }

        public void Execute(string line)
        {
            // Removing empty entries makes repeated spaces and tabs harmless; a blank line yields
            // no words and does nothing.
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // Too few words make Run index past the array, and a bad number throws
                // FormatException; both end here with one message, while any other exception
                // passes on to the caller.
                output.WriteLine("Can't read \"" + line + "\". " + Help);
            }
        }

        void Run(string[] words)
        {
            // Word 0 is the command, so argument parsing starts at 1.
            var at = 1;
            // Only the command word is lowered; element names are matched exactly.
            switch (words[0].ToLowerInvariant())
            {
                case "press":
                {
                    var target = Element(words, ref at);
                    if (target == null) return;
                    if (!PointerSimulator.Press(target)) output.WriteLine(target.name + " does not take a press.");
                    // The frames run even when the press was refused, so the game always gets 0.2
                    // s before the next command.
                    EngineLoop.Run(0.2f);
                    break;
                }
                case "drag":
                {
                    var source = Element(words, ref at);
                    if (source == null) return;
                    // The "to" is optional, so "drag A B" and "drag A 2 to B" both parse.
                    if (at < words.Length && words[at] == "to") at++;
                    var target = Element(words, ref at);
                    if (target == null) return;
                    if (!PointerSimulator.DragOnto(source, target)) output.WriteLine(source.name + " can't be dragged.");
                    EngineLoop.Run(0.2f);
                    break;
                }
                case "slide":
                {
                    // A finger moves a slider's handle to a value (the stand-in's Slider takes no drags).
                    var value = Number(words[words.Length - 1]);
                    // The last word is cut off first so Element can't take the value as an index:
                    // "slide Volume 2 0.5" sets the second Volume to 0.5, while "slide Volume 3"
                    // sets the first one to 3.
                    var target = Element(words.Take(words.Length - 1).ToArray(), ref at);
                    if (target == null) return;
                    // Searching children lets the command name a parent object that holds the
                    // slider.
                    var slider = target.GetComponentInChildren<Slider>();
                    if (slider == null) { output.WriteLine(target.name + " is not a slider."); return; }
                    slider.value = value;
                    EngineLoop.Run(0.2f);
                    break;
                }
                case "stick":
                {
                    // Any word other than "motion" selects RotationStick, and only the first match
                    // is used.
                    var stick = Find(words[1].ToLowerInvariant() == "motion" ? "MotionStick" : "RotationStick").FirstOrDefault();
                    if (stick == null) { output.WriteLine("No " + words[1] + " stick on the screen."); return; }
                    var angle = Direction(words[2]);
                    var seconds = Number(words[3]);
                    var start = PointerSimulator.ScreenPoint(stick);
                    // Angles run clockwise from up, with x from sine and y from cosine: 90 gives
                    // (1, 0), right; 180 gives (0, -1), down.
                    var dir = new Vector2(Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad));
                    PointerSimulator.Down(stick, start);
                    // One frame between the press and the move lets the stick register the touch
                    // before the finger leaves its centre.
                    EngineLoop.Step();
                    // The finger is held 100 pixels from the stick's point in that direction for
                    // the given seconds, then lifted, and 0.1 s more lets the release be handled.
                    PointerSimulator.Move(start + dir * 100f, stick);
                    EngineLoop.Run(seconds);
                    PointerSimulator.Up(stick);
                    EngineLoop.Run(0.1f);
                    break;
                }
                case "swipe":
                    Swipe(Number(words[1]), Number(words[2]));
                    break;
                case "key":
                    if (words[1].ToLowerInvariant() != "escape") { output.WriteLine("No key " + words[1] + " (escape)."); return; }
                    Input.PressKey(KeyCode.Escape);
                    EngineLoop.Run(0.1f);
                    break;
                case "wait":
                    EngineLoop.Run(Number(words[1]));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    output.WriteLine("No command " + words[0] + ". " + Help);
                    break;
            }
        }

        /// <summary>
        /// Maps the four named directions to degrees; any other word must be a number, or
        /// FormatException reaches Execute.
        /// </summary>
        static float Direction(string word)
        {
            switch (word.ToLowerInvariant())
            {
                case "up": return 0f;
                case "right": return 90f;
                case "down": return 180f;
                case "left": return 270f;
                default: return Number(word);
            }
        }

        /// <summary>A finger dragged across the hangar view: the touches of a few frames, over "Vinette" where it is shown.</summary>
        void Swipe(float dx, float dy)
        {
            var vinette = GameObject.Find("Vinette");
            // While the swipe runs, raycasts see only Vinette, or nothing when Vinette is absent.
            PointerSimulator.SetRaycastTargets(vinette != null ? new[] { vinette } : new GameObject[0]);
            const int frames = 10;
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // The drag is split evenly over the frames: "swipe 500 0" moves 50 pixels a frame for
            // 10 frames.
            var step = new Vector2(dx, dy) / frames;
            // The touch begins at the screen centre, moves once per frame with that step as its
            // delta, and ends at the start plus the whole drag, one engine step each.
            Input.SetTouches(new Touch { fingerId = 0, position = start, phase = TouchPhase.Began });
            EngineLoop.Step();
            for (var i = 1; i <= frames; i++)
            {
                Input.SetTouches(new Touch { fingerId = 0, position = start + step * i, deltaPosition = step, deltaTime = EngineLoop.FrameStep, phase = TouchPhase.Moved });
                EngineLoop.Step();
            }
            Input.SetTouches(new Touch { fingerId = 0, position = start + step * frames, phase = TouchPhase.Ended });
            EngineLoop.Step();
            PointerSimulator.SetRaycastTargets();
            // The heading of the object tagged Player is reported to one decimal in invariant
            // format.
            var robot = GameObject.FindWithTag("Player");
            if (robot != null) output.WriteLine("robot heading " + robot.transform.eulerAngles.y.ToString("F1", CultureInfo.InvariantCulture));
        }

        void Show()
        {
            output.WriteLine("state " + PririLix.Messages.Main.GetCurrentGameState.Request() + ", control " + PririLix.Messages.Main.GetCurrentControlMode.Request());
            foreach (var panel in UnityEngine.Object.FindObjectsOfType<BasePanel>())
            {
                // What the player sees: the texts of enabled Text components only.
                var texts = panel.GetComponentsInChildren<Text>()
                    .Where(t => t.enabled && !string.IsNullOrEmpty(t.text))
                    .Select(t => t.text.Replace("\r", "").Replace("\n", " "));
                // The panel's open windows, which a player sees on top.
                var windows = panel.GetComponentsInChildren<MonoBehaviour>()
                    .Where(m => m.GetType().BaseType.IsGenericType && m.GetType().BaseType.GetGenericTypeDefinition() == typeof(BaseWindow<>))
                    .ToList();
                output.WriteLine("  " + panel.GetType().Name + ": " + string.Join(" | ", texts)
                    + (windows.Count > 0 ? " [open: " + string.Join(", ", windows.Select(w => w.GetType().Name)) + "]" : ""));
                // The panel's own touchables leave out everything inside its open windows; each
                // window is then listed on its own line with nothing excluded.
                var touch = Touchable(panel.transform, windows.Select(w => w.transform).ToList());
                if (touch != "") output.WriteLine("    touch: " + touch);
                foreach (var window in windows)
                {
                    touch = Touchable(window.transform, new List<Transform>());
                    if (touch != "") output.WriteLine("    " + window.GetType().Name + " touch: " + touch);
                }
            }
            var fps = UnityEngine.Object.FindObjectOfType<FPSLabel>()?.GetComponent<Text>().text;
            // The line appears only when an FPSLabel exists and its text is not empty.
            if (!string.IsNullOrEmpty(fps)) output.WriteLine(fps);
            var user = SettingsModule.User;
            output.WriteLine("level " + user.Level + ", gold " + user.Gold + ", silver " + user.Silver + ", experience " + user.Experience
                + ", graphics " + user.Settings.QualityLevel + ", music " + user.Settings.MusicVolume.ToString(CultureInfo.InvariantCulture));
            var robotRow = user.Robot.Current;
            // Without a current robot, the report stops after the user line.
            if (robotRow == null) return;
            output.WriteLine("robot " + robotRow.Name + ", body " + robotRow.Body.Name + " (modification " + robotRow.Body.ModificationLevel + "), skin " + robotRow.Skin.SkinID);
            // Each slot prints as "id:locked", "id:empty" for a missing weapon or WeaponID 0, or
            // "id:" with the weapon's name.
            output.WriteLine("weapons " + string.Join(", ", robotRow.WeaponSlots.Select(s =>
                s.SlotID + ":" + (!s.IsUnlock ? "locked" : s.Weapon == null || s.Weapon.WeaponID == 0 ? "empty" : s.Weapon.Name))));
            output.WriteLine("boosts " + string.Join(", ", robotRow.BoostSlots.Select(s =>
                s.SlotID + ":" + (!s.IsUnlock ? "locked" : s.Boost == null || s.Boost.BoostID == 0 ? "empty" : Current(user, s.Boost)))));
        }

        /// <summary>The user's current modification of a slot's boost, as the fight's slot button fetches it: name and quantity.</summary>
        static string Current(Data.UserData user, Data.BoostRow boost)
        {
            // The user's entry with the same BoostID that is marked as the current modification
            // wins; otherwise the slot's own row is used, giving e.g. "Medicine x2".
            var current = user.Boosts.FirstOrDefault(b => b.BoostID == boost.BoostID && b.IsCurrentModification) ?? boost;
            return current.Name + " x" + current.Quantity;
        }

        /// <summary>
        /// The names that press, drag and slide take for the elements under the object (outside the given
        /// windows) whose touches the game listens to, with the index range where there are several.
        /// </summary>
        static string Touchable(Transform under, List<Transform> windows)
        {
            var names = new List<string>();
            foreach (var c in under.GetComponentsInChildren<Component>())
            {
                // Components inside an excluded window are skipped here because that window is
                // listed separately.
                if (windows.Any(w => c.transform.IsChildOf(w))) continue;
                string name = null;
                // Buttons and sliders are named by their object, the name that press, drag and
                // slide look up.
                if (c is Button || c is Slider) name = c.gameObject.name;
                else if (c is MonoBehaviour && !(c is BasePanel) && c.GetType().GetFields().Any(f => f.FieldType.Namespace == "PririLix.Core" && f.FieldType.Name.StartsWith("Message")
                             && !(bool)f.FieldType.GetMethod("IsEmpty").Invoke(f.GetValue(c), null)))
                    name = c.GetType().Name;
                // Duplicates are kept out of the list, so each name appears only once however many
                // components share it.
                if (name != null && !names.Contains(name)) names.Add(name);
            }
            // The count comes from Find over the whole scene, not just under this object: three
            // matches for Slot print "Slot 1-3".
            return string.Join(", ", names.Select(n => { var count = Find(n).Count; return count > 1 ? n + " 1-" + count : n; }));
        }
    }
}
