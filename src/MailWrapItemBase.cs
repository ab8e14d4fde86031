/*
 * Base for list items that hold a LinkedListNode; UpdateItem only records the node, and overrides
 * can draw from it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 该类的行为是循环引用node，不改变node内部值
/// </summary>	
public class MailWrapItemBase : MonoBehaviour
{

    private Transform mtran;

    public System.Action<MailWrapItemBase> CallBack;

    public LinkedListNode<object> Node { get; private set; }

    public UIWidget.Pivot pivot;

    /// <summary>
    /// 自己滑动时的自动对齐的 高度 默认20
    /// </summary>
    public int itemsize = 20;


    /// <summary>
    /// Caches transform on first read.
    /// </summary>
    public Transform mtransform
    {
        get
        {

            if (mtran == null)
            {
                mtran = transform;
            }
            return mtran;
        }
    }

    public virtual void UpdateItem(LinkedListNode<object> node) {
        Node = node;
    }
}
