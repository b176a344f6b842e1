/*
 * A lazily created instance of unrelated helpers: elapsed seconds between two times, an ES2 load
 * that falls back to a default, attaching EventTrigger listeners, fitting an Image inside a box
 * while keeping the sprite's aspect ratio, and finding the last active child. The two fit
 * overloads keep their intermediate values in instance fields, so calls share that scratch state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using UnityEngine.Events;
using UnityEngine.UI;

// 追加小功能工具类
public class TjTools
{
    private static TjTools _instance;

    public static TjTools Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TjTools();
            }
            return _instance;
        }
    }

    private Sprite sp;
    private Bounds bounds;
    private float width;
    private float height;

    private float scal;

    public float GetSeconds(DateTime startTime, DateTime endTime)
    {
        long diff = endTime.Ticks - startTime.Ticks;
        TimeSpan dt = new TimeSpan(diff);
        // Adds up the span's parts and drops fractions, e.g. 1 day 2 h 3 min 4 s gives 4 + 180 +
        // 7200 + 86400 = 93784; an end earlier than the start gives a negative result.
        return dt.Seconds + dt.Minutes * 60 + dt.Hours * 3600 + dt.Days * 3600f * 24;
    }

    // UI事件监听
    public void AddEventTrigger(Transform insObject, EventTriggerType eventType, UnityAction<BaseEventData> myFunction)
    {
        // Expects an EventTrigger already attached; each call appends a new entry, so repeated
        // calls add more listeners.
        EventTrigger trigger = insObject.GetComponent<EventTrigger>(); // 获取 Trigger 组件
        EventTrigger.Entry entry = new EventTrigger.Entry(); // 声明 事件入口
        entry.eventID = eventType; // 指定事件类型
        entry.callback.AddListener(myFunction); // 添加 监听的函数
        trigger.triggers.Add(entry); // entry 添加到 Trigger组件中去
    }

    public T LoadES2<T>(string key, T defaultValue = default(T))
    {
        // A missing key is not created; LoadES2<int>("x") simply returns 0.
        if (ES2.Exists(key))
        {
            return ES2.Load<T>(key);
        }

        return defaultValue;
    }

    public void SetTextureFit(RectTransform traget, Vector2 tragetScal)
    {
        sp = traget.GetComponent<Image>().sprite;
        bounds = sp.bounds;
        // Sprite bounds are in world units and are multiplied by 100 before comparing with the
        // target box.
        width = (bounds.max.x - bounds.min.x) * 100;
        height = (bounds.max.y - bounds.min.y) * 100;
        scal = 0f;
        // The smaller ratio wins so the image fits inside the box: a 200x100 sprite into 100x100
        // gives ratios 0.5 and 1, scal 0.5, size 100x50.
        scal = ((tragetScal.x / width) < (tragetScal.y / height)) ? (tragetScal.x / width) : (tragetScal.y / height);
        traget.sizeDelta = new Vector2(width * scal, height * scal);
    }

    public void SetTextureFit(Image traget, Vector2 tragetScal)
    {
        sp = traget.sprite;
        bounds = sp.bounds;
        width = (bounds.max.x - bounds.min.x) * 100;
        height = (bounds.max.y - bounds.min.y) * 100;
        scal = 0f;
        scal = ((tragetScal.x / width) < (tragetScal.y / height)) ? (tragetScal.x / width) : (tragetScal.y / height);
        traget.GetComponent<RectTransform>().sizeDelta = new Vector2(width * scal, height * scal);
    }

    /// <summary>
    /// Keeps overwriting while scanning direct children, so it returns the highest-index child
    /// active in the hierarchy, or null if none is.
    /// </summary>
    public Transform GetLastChildInScenes(Transform parentTf)
    {
        Transform outPutTf = null;
        for (int i = 0; i < parentTf.childCount; i++)
        {
            if (parentTf.GetChild(i).gameObject.activeInHierarchy)
            {
                outPutTf = parentTf.GetChild(i);
            }
        }

        return outPutTf;
    }
}
