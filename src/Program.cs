/*
 * Prints the main thread's id, then creates an unreachable Test and forces a collection so that
 * its finalizer prints the id of the thread it runs on.
 */
using System;
using System.Threading;

namespace Finalizer
{
    class Test
    {

        ~Test()
        {
            Console.WriteLine("Temp was finalized with thread id={0}", Thread.CurrentThread.ManagedThreadId);
        }

    }

    class Program
    {
       
        static void Main(string[] args)
        {
            Program syncRoot = new Program();
            Console.WriteLine("Program is running with thread id={0}", Thread.CurrentThread.ManagedThreadId);
            lock (syncRoot)
            {
                makeTest();
            }
            
            GC.Collect(); // force calling of the finalizer
            
            // Keeps the process alive, since GC.Collect returns without waiting for finalizers to
            // run.
            Console.ReadKey();
            
        }

        static void makeTest()
        {
            Test test = new Test();
        }
    }
}
