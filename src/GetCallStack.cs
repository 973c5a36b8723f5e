using System;
using System.Diagnostics;
using System.Reflection;

class GetCallStack
{
    public GetCallStack()
    { 
    }

    [STAThread]
    public static string WhatsMyName() // this method will call below method: GetMethodName(1)
    {
        // Index 1 skips GetMethodName's own frame, so the name returned is this method's, not its
        // caller's.
        return GetMethodName(1); // Get to know the method name from which it had been calling
    }

    public static string CallingSequence()
    {
        string callStack = string.Empty;
        // Skipping one frame leaves CallingSequence itself out; each name ends with a newline,
        // innermost caller first.
        StackTrace stackTraceObject = new StackTrace(1, true);

        for (int i = 0; i < stackTraceObject.FrameCount; i++)
        {
            StackFrame frame = stackTraceObject.GetFrame(i);
            MethodBase method = frame.GetMethod();

            callStack += method.Name + "\n";
        }

        return callStack;
    }

    private static void test()
    {
       WhatsMyName();
    }

    /// <summary>
    /// Index 0 is this method; an index past the stack depth gives a null frame and the next line
    /// throws.
    /// </summary>
    private static string GetMethodName(int stack_index)
    {
        StackTrace stackTraceObject = new StackTrace(); // default is the current frame
        StackFrame frame = stackTraceObject.GetFrame(stack_index);
        MethodBase method = frame.GetMethod();

        return method.Name;
    }
}

class EmptyClass
{
    public EmptyClass()
    {

    }
}
