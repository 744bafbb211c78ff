namespace PriraRen.Skeleton
{
    /// <summary>
    /// Random helpers for collections.
    /// </summary>
    public static class Randomiser
    {
        /// <summary>
        /// Returns a shuffled copy of a_collection (Fisher-Yates); a_collection itself is left as
        /// it is.
        /// </summary>
        public static T[] RandomiseCollection<T>(T[] a_collection)
        {
            T[] shuffled = (T[])a_collection.Clone();

            for (int i = shuffled.Length - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T temp = shuffled[i];
                shuffled[i] = shuffled[j];
                shuffled[j] = temp;
            }

            return shuffled;
        }
    }
}
