/*
 * Tests small helpers on their own, outside a running game: debug key bindings, the fluent
 * key-action handler, the colour gradient, the car display toggle, the press-scaled button and the
 * open and close pulse of NormalPanel. Most tests build bare objects and components by hand and
 * drive frames through Host.
 */
using System.Reflection;
using Qarth;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class HelperTests : GameTest
    {
        /// <summary>
        /// Makes the protected open and close entry points callable and counts how often each start
        /// hook runs.
        /// </summary>
        class TestPanel : NormalPanel
        {
            public int opened, closed;
            public void Open() { OnOpen(); }
            public void Close() { OnClose(); }
            protected override void StartOpen() { opened++; }
            protected override void StartClose() { closed++; }
        }

        static void Near(float expected, float actual)
        {
            // Compares to three decimal places.
            Assert.Equal(expected, actual, 3);
        }

        [Fact]
        public void DebugKeyBindingsRunReplaceAndStop()
        {
            int a = 0, b = 0;
            MyTestBehaviour.BindingKeycodeEvent(KeyCode.Alpha1, _ => a++);
            Host.PressKey(KeyCode.Alpha1);
            // Alpha2 is not bound yet, so only Alpha1 counts.
            Host.PressKey(KeyCode.Alpha2);
            Host.Frame();
            Assert.Equal(1, a);
            // ReBinding moves the binding to Alpha2 with a new action, so Alpha1 no longer adds to
            // a.
            MyTestBehaviour.ReBinding(KeyCode.Alpha2, _ => b++);
            Host.PressKey(KeyCode.Alpha1);
            Host.PressKey(KeyCode.Alpha2);
            Assert.Equal((1, 1), (a, b));
            MyTestBehaviour.BreakBinding();
            Host.PressKey(KeyCode.Alpha2);
            Assert.Equal(1, b);
            // Even with disposable set to null, ReBinding still binds and the key fires.
            MyTestBehaviour.disposable = null;
            MyTestBehaviour.ReBinding(KeyCode.Alpha2, _ => b++);
            Host.PressKey(KeyCode.Alpha2);
            Assert.Equal(2, b);
            MyTestBehaviour.BreakBinding();

            Run run = () => { }, other = () => { };
            var handler = new MyActionHandler();
            // Each setter returns the same handler, so calls can be chained.
            Assert.Same(handler, handler.BingingKeyValue(KeyCode.A, run).ReplaceKey(KeyCode.B));
            Assert.Same(handler, handler.ReplaceValue(other));
            Assert.Equal(KeyCode.B, handler.currentKey);
            Assert.Same(other, handler.currentAction);
        }

        [Fact]
        public void ColourGradientBlendsNeighbours()
        {
            Color[] colors = { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 0) };
            // With three colours, 0.75 lands halfway between the second and third, giving (0, 0.5,
            // 0.5, 0.5). 0.25 lands halfway between the first and second.
            Color c = ColorGradientHelper.CalcualteColor(colors, 0.75f);
            Near(0, c.r); Near(0.5f, c.g); Near(0.5f, c.b); Near(0.5f, c.a);
            c = ColorGradientHelper.CalcualteColor(colors, 0.25f);
            Near(0.5f, c.r); Near(0.5f, c.g); Near(0, c.b);
            Near(1, ColorGradientHelper.CalcualteColor(colors, 0).r);
            // A position past 1 gives the last colour.
            Near(1, ColorGradientHelper.CalcualteColor(colors, 1.5f).b);
        }

        [Fact]
        public void CarDisplayShowsAndHides()
        {
            var car = new GameObject("Car").AddComponent<HideCarCtrller>();
            car.imgBG = new GameObject("Bg").AddComponent<Image>();
            car.txtTime = new GameObject("Time").AddComponent<Text>();
            car.objCar = new GameObject("Body");
            // false clears both colours and hides the body; true sets white and shows it.
            car.SetState(false);
            Assert.Equal(Color.clear, car.imgBG.color);
            Assert.Equal(Color.clear, car.txtTime.color);
            Assert.False(car.objCar.activeSelf);
            car.SetState(true);
            Assert.Equal(Color.white, car.imgBG.color);
            Assert.Equal(Color.white, car.txtTime.color);
            Assert.True(car.objCar.activeSelf);
        }

        [Fact]
        public void PopButtonScalesUpWhilePressed()
        {
            var btn = new GameObject("Btn").AddComponent<PopBtn>();
            btn.OnPointerDown(new PointerEventData());
            // Pressing grows the scale to 1.2 within 0.1 seconds. A full tap returns it to 1.
            Host.Run(0.1f);
            Assert.Equal(Vector3.one * 1.2f, btn.transform.localScale);
            Host.Tap(btn.gameObject);
            Host.Run(0.1f);
            Assert.Equal(Vector3.one, btn.transform.localScale);
        }

        [Fact]
        public void NormalPanelPulsesResetsAndBlocksBack()
        {
            var panel = new GameObject("Panel").AddComponent<TestPanel>();
            Transform root = new GameObject("Root").transform;
            // Sets the private m_Root by reflection, so the pulse acts on a known transform.
            typeof(NormalPanel).GetField("m_Root", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, root);
            panel.Open();
            Host.Run(0.2f);
            // Opening pulses the root up to about 1.1 at 0.2 seconds and settles back to 1 by 0.5
            // seconds.
            Near(1.1f, root.localScale.x);
            Host.Run(0.3f);
            Assert.Equal(Vector3.one, root.localScale);
            panel.Open();
            Host.Run(0.1f);
            // Closing midway through a pulse leaves the scale at exactly 1.
            panel.Close();
            Host.Run(0.1f);
            Assert.Equal(Vector3.one, root.localScale);
            Assert.Equal((2, 1), (panel.opened, panel.closed));
            Assert.Equal(BackKeyCodeResult.PROCESS_AND_BLOCK, panel.OnBackKeyDown());
        }
    }
}
