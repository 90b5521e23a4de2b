/*
 * Carries the outcome of a data operation: a success flag, an optional message and exception, a
 * typed model, and warnings and errors grouped by message type. Each constructor fills a different
 * subset of these, and every property stays settable afterwards.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class DataOperationResult<T> : IOperationResult<T> where T : class
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public T Model { get; set; }
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }
        public Exception Exception { get; set; }

        /// <summary>
        /// Leaves Success false and every other property null.
        /// </summary>
        public DataOperationResult() { }
        public DataOperationResult(bool success)
        {
            Success = success;
        }

        public DataOperationResult(bool success, Exception ex, string message)
        {
            Success = success;
            Exception = ex;
            Message = message;
        }

        public DataOperationResult(bool success, Exception ex)
        {
            Success = success;
            Exception = ex;
        }


        public DataOperationResult(IECommerceServiceResult serviceResult)
        {
            Success = serviceResult.IsSuccess;
            // The as cast gives a null Model, rather than throwing, when OrderInfo is not a T.
            Model = serviceResult.OrderInfo as T;
            // Shares the service result's dictionary instead of copying it, so later changes to
            // either are seen by both.
            WarningsAndErrors = serviceResult.WarningsAndErrors;
        }

        public DataOperationResult(bool success, T model, Dictionary<AppMessageType, List<string>> warningsAndErrors)
        {
            Success = success;
            Model = model;
            WarningsAndErrors = warningsAndErrors;
        }


    }




}
