/*
 * Polls the API's connection test until it succeeds, up to 60 attempts, then runs three tests in
 * order. The first failing test ends the run, and its number becomes the exit code; 0 means all
 * passed.
 */
namespace APITester;

public class Program
{
    public static async Task<int> Main(string[] args)
    {
        Console.WriteLine("Start API Tester");

        // About a minute of waiting in total, because only a failed check is followed by the
        // one-second delay.
        for (int i = 0; i < 60; i++)
        {
            if (await ChemSelectAPIIsReady())
            {
                break;
            }
            
            Console.WriteLine($"Waiting for ChemSelectAPI ({i+1})");
            await Task.Delay(1000);
        }

        var test = new APITest.UnitTest1();

        try
        {
            await test.TestMethod1();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Test 1 failed: {ex.Message}");
            // Returning here skips the remaining tests.
            return 1;
        }
        Console.WriteLine("Test 1 ok");

        try
        {
            await test.TestMethod2();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Test 2 failed: {ex.Message}");
            return 2;
        }
        Console.WriteLine("Test 2 ok");

        try
        {
            await test.TestMethod3();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Test 3 failed: {ex.Message}");
            return 3;
        }
        Console.WriteLine("Test 3 ok");

        return 0;
    }

    /// <summary>
    /// Turns any exception into false, so the polling loop retries instead of ending Main.
    /// </summary>
    private static async Task<bool> ChemSelectAPIIsReady()
    {
        try
        {
            await APITest.UnitTest1.TestConnection();
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
}
