namespace Saturn9
{
    public static class Program
    {
        static void Main()
        {
            // Runs the game and disposes of it when Run returns.
            using (App app = new App())
                app.Run();
        }
    }
}
