/*
 * Covers three dispatch paths. EventSystem hands EventObjects to the observers subscribed to their
 * ID. EventDispatcher calls trigger listeners keyed by name. CoroutineManager runs coroutines
 * grouped under a type key. The field m_steps is shared by the Chain and Forever coroutines and
 * the test that counts their frames. xUnit builds a new instance for each test, so it starts at
 * zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EventTests : SceneTest
    {
        /// <summary>
        /// The recorder logs its name followed by the payload, which shows both the call order and
        /// which observer was reached.
        /// </summary>
        class Recorder : EventObserver
        {
            public List<string> log;
            public string name;

            public void HandleEvent(EventObject e)
            {
                log.Add(name + e.m_eventObject);
            }
        }

        [Fact]
        public void DispatchReachesEveryObserverInOrderBeforeReturning()
        {
            EventSystem events = new EventSystem();
            List<string> log = new List<string>();
            events.SubscribeEvent(EventID.START_GAME, new Recorder { log = log, name = "a" });
            // The uint form of the same ID joins the same list as the enum form. "c" sits under
            // another ID and so is never called.
            events.SubscribeEvent((uint)EventID.START_GAME, new Recorder { log = log, name = "b" });
            events.SubscribeEvent(EventID.Loading_Complete, new Recorder { log = log, name = "c" });
            events.DispatchEvent(new EventObject(EventID.START_GAME, 1));
            Assert.Equal(new[] { "a1", "b1" }, log);
        }

        [Fact]
        public void TriggerListenersMayAddAndRemoveListenersWhileItIsInvoked()
        {
            List<string> log = new List<string>();
            Action<object> late = o => log.Add("late");
            Action<object> second = o => log.Add("second");
            // While it is being invoked, "first" removes "second" and adds "late". The log shows
            // that "second" is skipped in that call and that "late" runs only from the next
            // invoke.
            Action<object> first = o =>
            {
                log.Add("first");
                EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GetKey, second);
                EventDispatcher.Instance.AddListenerTrigger(EventNameList.GetKey, late);
            };
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.GetKey, first);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.GetKey, second);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.GetKey, null);
            Assert.Equal(new[] { "first" }, log);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GetKey, first);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.GetKey, null);
            Assert.Equal(new[] { "first", "late" }, log);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.GetKey, late);
        }

        /// <summary>
        /// Chain adds 1 for each run and Forever adds 100 for each frame.
        /// </summary>
        int m_steps;

        /// <summary>
        /// Chain waits a frame, counts, and starts a fresh Chain under the same key until the count
        /// reaches 3. It then destroys that key.
        /// </summary>
        IEnumerator Chain()
        {
            yield return null;
            m_steps++;
            if (m_steps < 3)
            {
                CoroutineManager.CreateCoroutine(CoroutineManagerType.COUNTDOWN_TIME, Chain());
            }
            else
            {
                CoroutineManager.DestroyCoroutine(CoroutineManagerType.COUNTDOWN_TIME);
            }
        }

        IEnumerator Forever()
        {
            while (true)
            {
                yield return null;
                m_steps += 100;
            }
        }

        [Fact]
        public void ACoroutineRenewsItselfUnderItsKeyAndDestroyingAKeyStopsAllItsCoroutines()
        {
            CoroutineManager.CreateCoroutine(CoroutineManagerType.COUNTDOWN_TIME, Chain());
            PlayerLoop.Run(0.5f);
            // Three chained runs fit within half a second.
            Assert.Equal(3, m_steps);
            CoroutineManager.CreateCoroutine(CoroutineManagerType.DEATH_VIEW, Forever());
            CoroutineManager.CreateCoroutine(CoroutineManagerType.DEATH_VIEW, Forever());
            PlayerLoop.Tick(0.1f);
            // Both coroutines under one key run in the frame: 3 + 100 + 100 = 203.
            Assert.Equal(203, m_steps);
            CoroutineManager.DestroyCoroutine(CoroutineManagerType.DEATH_VIEW);
            // Destroying the key stopped both coroutines, so this frame adds nothing.
            PlayerLoop.Tick(0.1f);
            Assert.Equal(203, m_steps);
        }
    }
}
