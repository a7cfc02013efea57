namespace Teacher.module.models
{
    /// <summary>
    /// Drops repeated calls from the same sender: an action runs only when the previous call from
    /// that sender is at least the given number of seconds old, so a double tap acts once.
    /// </summary>
    public static class CallFilter
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> m_lastCalls = new();

        static bool Pass(object sender, float seconds)
        {
            var now = DateTime.UtcNow;
            if (sender != null)
            {
                if (m_lastCalls.TryGetValue(sender, out var last) && (now - (DateTime)last).TotalSeconds < seconds)
                    return false;
                m_lastCalls.AddOrUpdate(sender, now);
            }
            return true;
        }

        public static void Call(this object sender, float seconds, Action action)
        {
            if (Pass(sender, seconds))
                action?.Invoke();
        }

        public static async Task Call(this object sender, float seconds, Func<Task> action)
        {
            if (Pass(sender, seconds) && action != null)
                await action();
        }
    }
}
