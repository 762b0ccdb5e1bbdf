namespace PreviewControls
{
    public enum ResizeType
    {
        /// <summary>
        /// Members have no explicit values, so they are 0, 1 and 2 in declaration order.
        /// </summary>
        RESZIEHORIZONTAL,
        RESZIEVERTICAL,
        RESZIECORNER
    }
}
