using System;

/// <summary>
/// Provide a set of inset value that indicates the margin of the web view.
/// </summary>
[Serializable]
public class UniWebViewEdgeInsets {

    /// <summary>
    /// The inset value in top edge of web view.
    /// </summary>
    public int top;

    /// <summary>
    /// The inset value in left edge of web view.
    /// </summary>
    public int left;

    /// <summary>
    /// The inset value in bottom edge of web view.
    /// </summary>
    public int bottom;

    /// <summary>
    /// The inset value in right edge of web view.
    /// </summary>
    public int right;

    /// <summary>
    /// Initializes a new instance of the <see cref="UniWebViewEdgeInsets"/> class with the specified values on every edge.
    /// </summary>
    /// <param name="aTop">A top value.</param>
    /// <param name="aLeft">A left value.</param>
    /// <param name="aBottom">A bottom value.</param>
    /// <param name="aRight">A right value.</param>
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    /// <summary>
    /// Equal insets have equal sums, so this stays consistent with Equals. Different insets with
    /// the same sum collide, for example (1,2,0,0) and (0,0,2,1).
    /// </summary>
    public override int GetHashCode() {
        return (top + left + bottom + right).GetHashCode();
    }

    public override bool Equals(object obj) {
        
        // Exact type match, so an instance of a subclass never equals a base instance.
        if(obj == null || GetType() != obj.GetType()) {
            return false;
        }
        
        UniWebViewEdgeInsets inset = (UniWebViewEdgeInsets)obj;
        return top == inset.top && left == inset.left && bottom == inset.bottom && right == inset.right;
         
    }

    public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
        // The static object.Equals handles nulls: two nulls are equal, one null is not, and
        // otherwise the override is called. Using == here would recurse into this operator.
        return Equals(inset1, inset2);
    }

    public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
        return !Equals(inset1, inset2);
    }

}
