/*
 * Fills a 50-million-element array with random doubles, then times three ways of writing each
 * element's square root into a second array: a plain indexed Parallel.ForEach, the same loop over
 * an orderable partitioner built from the array, and a range partitioner. Each stage runs as a
 * task that sets a shared ManualResetEventSlim when done, and Main waits on it and resets it
 * before starting the next, so the stages run one after another.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace OrderedPartioner
{
    class Program
    {
        static void Main(string[] args)
        {
            Random rand = new Random();

            double[] inputData = new double[50000000];
            double[] resultData = new double[inputData.Length];
            var mre = new ManualResetEventSlim();

            var inputTask = Task.Factory.StartNew(() =>
                {
                    Parallel.For(0, inputData.Length, (i) =>
                        {
                            // Random is not thread-safe, so calls are serialized by locking it,
                            // which makes the fill nearly sequential.
                            lock (rand)
                            {
                                inputData[i] = rand.NextDouble();
                            }
                        });
                    mre.Set();
                });
            // Timing must not start until inputData is fully filled.
            mre.Wait();
            mre.Reset();
            var resultTask = Task.Factory.StartNew(() =>
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // This overload supplies each element's position, so the result lands in the
                    // same slot.
                    Parallel.ForEach<double>(inputData, (item, loopState, index) =>
                        {
                            resultData[index] = Math.Sqrt(item);
                        });
                    sw.Stop();
                    Console.WriteLine("time ellapsed for non Partioner version {0}ms", sw.ElapsedMilliseconds);
                    mre.Set();  
                });
            mre.Wait();
            mre.Reset();
            var resultTask2 = Task.Factory.StartNew(() =>
            {
                Stopwatch sw = new Stopwatch();

                var partioner = Partitioner.Create(inputData);
                sw.Reset();
                sw.Start();
                // The orderable partitioner's key is the element's original array position.
                Parallel.ForEach(partioner, (item, loopState, index) =>
                    {
                        resultData[index] = Math.Sqrt(item);
                    });
                sw.Stop();
                Console.WriteLine("time ellapsed for Partioner version {0}ms", sw.ElapsedMilliseconds);

                mre.Set();
            });
            mre.Wait();
            mre.Reset();
            var resultTask3 = Task.Factory.StartNew(() =>
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Reset();
                    sw.Start();

                    // The partitioner yields half-open ranges of 5000 indices, e.g. (0,5000),
                    // (5000,10000), giving 10,000 ranges for 50,000,000 elements.
                    var partioner = Partitioner.Create(0, inputData.Length, 5000);
                    Parallel.ForEach(partioner, (chunkRange) =>
                        {
                            // The delegate runs once per range rather than once per element.
                            for (int index = chunkRange.Item1; index < chunkRange.Item2; index++)
                            {
                                resultData[index] = Math.Sqrt(inputData[index]);
                            }
                        });
                    sw.Stop();
                    Console.WriteLine("time ellapsed for chunking Partitioner version {0}ms", sw.ElapsedMilliseconds);

                    mre.Set();

                });
            mre.Wait();
            mre.Reset();

            
            // Holds the console open until Enter is pressed.
            Console.ReadLine();           
        }

       
    }
}
