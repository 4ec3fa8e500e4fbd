/*
 * Runs an IEnumerator as a cooperative task stepped by explicit Update calls instead of Unity
 * coroutines. Each Update advances the enumerator one step. A yielded IEnumerator becomes a nested
 * Worker that must finish before the outer one resumes, while any other yielded value, including
 * Unity yield instructions, only waits until the next Update. The static helpers build waits from
 * frame time, a predicate or another worker.
 */
using System;
using UnityEngine;
using System.Collections;

public class Worker {
    public static IEnumerator WaitForSeconds(float seconds) {
        // The wait counts down by frame time, so 0.05 s at about 0.0167 s per frame takes three
        // Updates.
        while (seconds > 0) {
            seconds -= Time.deltaTime;
            yield return null;
        }
    }

    public static IEnumerator WaitForTrue(Func<bool> pred) {
        while (!pred()) {
            yield return null;
        }
    }

    public static IEnumerator WaitForWorker(Worker worker) {
        while (!worker.completed) {
            yield return null;
        }
    }

    public Worker(IEnumerator func) {
        currentEnum = func;
    }

    public bool Update() {
        while (true) {
            if (yieldWorker != null) {
                // 内部で待機中のキャラがある場合、そちらを優先する
                if (!yieldWorker.Update()) {
                    yieldWorker = null;
                }
                else {
                    return true;
                }
            }

            // Updateの度に次に進む
            if (!currentEnum.MoveNext()) {
                _completed = true;
                return false;
            }

            // 二重yieldは再帰的にWorkerへ管理対象变更
            IEnumerator nestedEnum = currentEnum.Current as IEnumerator;
            if (nestedEnum != null) {
                yieldWorker = new Worker(nestedEnum);
            }
            else {
                return true;
            }
        }
    }

    public bool completed
    {
        get { return _completed; }
    }

    public int workerId
    {
        get { return _workerId; }
        set { _workerId = value; }
    }

    private bool _completed = false;
    private int _workerId;

    private IEnumerator currentEnum;

    private Worker  yieldWorker;

}
