/*
 * Base for ball and line elements. It holds the index and operator assigned by the owner and shows
 * the object on Begin. End clears both and hides the object, and subclasses override the remaining
 * hooks.
 */
using System;
using UnityEngine;

public class TranditionalElement : MonoBehaviour
{
    public enum ElemType
    {
        Ball,
        Line
    }

    int mElemIndex;
    TranditionalOperator mElemOp;

    /// <summary>
    /// The setter is never called here, so unless overridden this returns Ball, the enum's default
    /// value.
    /// </summary>
    public virtual ElemType Type
    {
        get;
        private set;
    }

    public int ElementIndex
    {
        get
        {
            return mElemIndex;
        }

        set
        {
            mElemIndex = value;
        }
    }

    public TranditionalOperator ElementOp
    {
        get
        {
            return mElemOp;
        }

        set
        {
            mElemOp = value;
        }
    }

    private void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    {

    }

    public virtual void Begin()
    {
        gameObject.SetActive( true );
    }

    public virtual void End( BeatResultRank rank )
    {
        mElemIndex = 0;
        mElemOp = null;

		gameObject.SetActive( false );
    }

    public virtual void Enable()
    {
    }

    public virtual bool IsComplete
    {
        get
        {
            return false;
        }
    }

    public virtual void Reset()
    {
    }
}
