namespace Syncfusion.UI.Xaml.Notifications
{
    /// <summary>
    /// Represents the various arithmetic operators.
    /// </summary>
    public enum ArithmeticOperator
    {
        /// <summary>
        /// A mathematical function that tells the sum of the available operands
        /// </summary>
        Addition,
        /// <summary>
        /// A mathematical function that tells the quotient of the available operands
        /// </summary>
        Division,
        /// <summary>
        /// A mathematical function that tells the product of the available operands
        /// </summary>
        Multiplication,
        /// <summary>
        /// A mathematical function that tells the difference of the available operands
        /// </summary>
        Subtraction
    }

    /// <summary>
    /// Represents the anchor options of a badge.
    /// </summary>
    public enum BadgeAnchor
    {
        /// <summary>
        /// The badge is anchored inside.
        /// </summary>
        Inside,
        /// <summary>
        /// The badge is anchored at the center.
        /// </summary>
        Center,
        /// <summary>
        /// The badge is anchored outside.
        /// </summary>
        Outside,
        /// <summary>
        /// The badge uses a custom anchor.
        /// </summary>
        Custom
    }

    /// <summary>
    /// Represents the animation options of a badge.
    /// </summary>
    public enum BadgeAnimationType
    {
        /// <summary>
        /// A scale animation.
        /// </summary>
        Scale,
        /// <summary>
        /// An opacity animation.
        /// </summary>
        Opacity,
        /// <summary>
        /// No animation.
        /// </summary>
        None
    }

    /// <summary>
    /// Represents the fill options of a badge.
    /// </summary>
    public enum BadgeFill
    {
        /// <summary>
        /// The default fill.
        /// </summary>
        Default,
        /// <summary>
        /// The alternative fill.
        /// </summary>
        Alt,
        /// <summary>
        /// The accent fill.
        /// </summary>
        Accent,
        /// <summary>
        /// The success fill.
        /// </summary>
        Success,
        /// <summary>
        /// The warning fill.
        /// </summary>
        Warning,
        /// <summary>
        /// The error fill.
        /// </summary>
        Error,
        /// <summary>
        /// The information fill.
        /// </summary>
        Information
    }

    /// <summary>
    /// Represents the shape options of a badge.
    /// </summary>
    public enum BadgeShape
    {
        /// <summary>
        /// An ellipse shape.
        /// </summary>
        Ellipse,
        /// <summary>
        /// An oval shape.
        /// </summary>
        Oval,
        /// <summary>
        /// A rectangle shape.
        /// </summary>
        Rectangle,
        /// <summary>
        /// A custom shape.
        /// </summary>
        Custom,
        /// <summary>
        /// No shape.
        /// </summary>
        None
    }
}
