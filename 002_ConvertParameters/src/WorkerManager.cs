/*
 * Keeps a list of Workers, advances each one on every Update call and drops those that finish;
 * owners such as AppServerManager and BannerButton call Update once per frame. Workers can be
 * added plainly, added with an id for later removal, or added through SetWorker, which discards
 * all other workers first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorkerManager
{
    private const int workerCountForAlert = 4;  // 登録されるワーカーの数に警告が入るしきい値

    public WorkerManager()
    {
    }

    // 各ワーカーを更新し、callbackを全て実行する
    public void Update()
    {
        // 増殖のことも考えて逆順で
        for (int i = _workers.Count - 1; i >= 0; --i)
        {
            // Walking backwards lets a finished worker be removed without shifting workers not yet
            // visited. Workers added during this pass land beyond the starting index, so they wait
            // for the next Update.
            Worker worker = _workers[i];
            if (!worker.Update())
            {
                // 処理が終わっていたら削除

                _workers.Remove(worker);
            }
        }
    }

    // 同じWorkerManagerに登録されているワーカーを中断するワーカーを登録する
    public Worker SetWorker(IEnumerator func)
    {
        Clear();
        return AddWorker(func);
    }

    // ワーカーを登録する
    public Worker AddWorker(IEnumerator func)
    {
        return AddWorker(func, false);
    }

    public Worker AddWorker(IEnumerator func, bool immediate)
    {
        // Reaching four registered workers only logs an error; the new worker is still added.
        if (_workers.Count >= workerCountForAlert)
        {
            Debug.LogError("Too many workers are added.");
        }

        Worker worker = new Worker(func);
        _workers.Add(worker);
        // With immediate set to true, the first step runs now instead of on the next Update.
        if (immediate) worker.Update();
        return worker;
    }

    public Worker AddWorker(IEnumerator func, int workerId)
    {
        if (_workers.Count >= workerCountForAlert)
        {
            Debug.LogError("Too many workers are added.");
        }

        Worker worker = new Worker(func);
        worker.workerId = workerId;
        _workers.Add(worker);
        return worker;
    }

    public void RemoveWorker(int removeId)
    {
        for (int i = _workers.Count - 1; i >= 0; i--)
        {
            // The search starts from the end, so when ids repeat, only the most recently added
            // match is removed. Workers added without an id have id 0.
            if (_workers[i].workerId == removeId)
            {
                _workers.RemoveAt(i);
                return;
            }
        }
    }

    public void RemoveWorker(Worker worker)
    {
        _workers.Remove(worker);
    }

    public void Clear()
    {
        _workers.Clear();
    }

    public bool isEmpty
    {
        get { return _workers.Count == 0; }
    }

    private List<Worker> _workers = new List<Worker>();
}
