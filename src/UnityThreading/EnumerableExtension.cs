using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityThreading
{
    /// <summary>
    /// Provides extension methods to process elements of an enumerable in parallel.
    /// </summary>
    public static class EnumerableExtension
    {
        /// <summary>
        /// Performs an action on each element of the enumerable in parallel, using the UnityThreadHelper's default task distributor.
        /// </summary>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task> ParallelForEach<T>(this IEnumerable<T> that, Action<T> action)
        {
            return ParallelForEach<T>(that, action, null);
        }

        /// <summary>
        /// Performs an action on each element of the enumerable in parallel, using the specified task distributor.
        /// </summary>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <param name="target">The target task distributor.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task> ParallelForEach<T>(this IEnumerable<T> that, Action<T> action, TaskDistributor target)
        {
            return ParallelForEach<Task.Unit, T>(that, element =>
            {
                action.Invoke(element);
                return default(Task.Unit);
            }, target);
        }

        /// <summary>
        /// Performs an action on each element of the enumerable in parallel, using the UnityThreadHelper's default task distributor.
        /// The result of the action is written back to the element.
        /// </summary>
        /// <typeparam name="TResult">The type of the return values of the action.</typeparam>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task<TResult>> ParallelForEach<TResult, T>(this IEnumerable<T> that, Func<T, TResult> action)
        {
            return ParallelForEach<TResult, T>(that, action, null);
        }

        /// <summary>
        /// Performs an action on each element of the enumerable in parallel, using the specified task distributor.
        /// The result of the action is written back to the element.
        /// </summary>
        /// <typeparam name="TResult">The type of the return values of the action.</typeparam>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <param name="target">The target task distributor.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task<TResult>> ParallelForEach<TResult, T>(this IEnumerable<T> that, Func<T, TResult> action, TaskDistributor target)
        {
            List<Task<TResult>> tasks = new List<Task<TResult>>();

            foreach (T element in that)
            {
                T tmp = element;
                Task<TResult> task = Task.Create(() =>
                {
                    return action.Invoke(tmp);
                }).Run(target);

                tasks.Add(task);
            }

            return tasks;
        }

        /// <summary>
        /// Performs an action on each element of the enumerable sequentially, using the UnityThreadHelper's default task distributor.
        /// </summary>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task> SequentialForEach<T>(this IEnumerable<T> that, Action<T> action)
        {
            return SequentialForEach<T>(that, action, null);
        }

        /// <summary>
        /// Performs an action on each element of the enumerable sequentially, using the specified task distributor.
        /// </summary>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <param name="target">The target task distributor.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task> SequentialForEach<T>(this IEnumerable<T> that, Action<T> action, TaskDistributor target)
        {
            return SequentialForEach<Task.Unit, T>(that, element =>
            {
                action.Invoke(element);
                return default(Task.Unit);
            }, target);
        }

        /// <summary>
        /// Performs an action on each element of the enumerable sequentially, using the UnityThreadHelper's default task distributor.
        /// The result of the action is written back to the element.
        /// </summary>
        /// <typeparam name="TResult">The type of the return values of the action.</typeparam>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task<TResult>> SequentialForEach<TResult, T>(this IEnumerable<T> that, Func<T, TResult> action)
        {
            return SequentialForEach<TResult, T>(that, action, null);
        }

        /// <summary>
        /// Performs an action on each element of the enumerable sequentially, using the specified task distributor.
        /// The result of the action is written back to the element.
        /// </summary>
        /// <typeparam name="TResult">The type of the return values of the action.</typeparam>
        /// <typeparam name="T">The type of the elements of the source enumerable.</typeparam>
        /// <param name="that">The source enumerable whose elements should be processed.</param>
        /// <param name="action">The action to use for processing the elements.</param>
        /// <param name="target">The target task distributor.</param>
        /// <returns>An enumerable with tasks that represent the processing of each single element.</returns>
        public static IEnumerable<Task<TResult>> SequentialForEach<TResult, T>(this IEnumerable<T> that, Func<T, TResult> action, TaskDistributor target)
        {
            List<Task<TResult>> tasks = new List<Task<TResult>>();
            Task handle = null;

            foreach (T element in that)
            {
                T tmp = element;
                Task<TResult> task = Task.Create(() =>
                {
                    return action.Invoke(tmp);
                });

                if(handle == null)
                    task.Run(target);
                else 
                    handle.WhenEnded(() => task.Run(target));

                handle = task;
                tasks.Add(task);
            }

            return tasks;
        }
    }
}
