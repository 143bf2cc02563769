// Stand-in for Selbera.Comm.Devices.APC2Device, the link to the APC2 calibrator, which the product reaches over USB,
// a serial port or Ethernet. Here an in-memory calibrator: the constructors only keep the link parameters, no port or
// network is opened. Its tasks, results, clock and identity live as long as the process, so a later Open sees what an
// earlier session downloaded. RecordResult plays the technician who runs a calibration on the calibrator.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices
{
    public class APC2Device
    {
        /// <summary>
        /// 校验仪的存储: 任务(仪表)及每个任务的结果
        /// </summary>
        private static readonly List<DIInstrument> tasks = new List<DIInstrument>();
        private static readonly List<KeyValuePair<DITRsultInfoHeader, DITResultInfo>> results =
            new List<KeyValuePair<DITRsultInfoHeader, DITResultInfo>>();

        /// <summary>
        /// 校验仪时钟与本机时钟之差; 出厂时钟停在 2020-01-01 08:00
        /// </summary>
        private static TimeSpan clockOffset = new DateTime(2020, 1, 1, 8, 0, 0) - DateTime.Now;

        /// <summary>
        /// 应用程序固件版本
        /// </summary>
        private static iVersion firmware = new iVersion(1, 0, 0, 28);

        private readonly string link;
        private bool isOpen;

        public APC2Device(ushort vid, ushort pid, string usbLocation)
        {
            link = string.Format("USB {0:X4}:{1:X4} {2}", vid, pid, usbLocation);
        }

        public APC2Device(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity)
        {
            link = string.Format("{0} {1},{2},{3},{4}", portName, baudRate, dataBits, stopBits, parity);
        }

        public APC2Device(IPAddress address, int port)
        {
            link = string.Format("{0}:{1}", address, port);
        }

        private static DateTime Clock
        {
            get { return DateTime.Now + clockOffset; }
        }

        public bool Open()
        {
            isOpen = true;
            return true;
        }

        public void Close()
        {
            isOpen = false;
        }

        public iResponse<string> GetDevType()
        {
            return Respond("APC2");
        }

        public iResponse<string> GetSerialNumber()
        {
            return Respond("APC2-210045");
        }

        public iResponse<iVersion> GetiVersion_Application()
        {
            return Respond(firmware);
        }

        public iResponse<SystemCalbrationTimeInfo> GetSystemCalbrationTimeInfo()
        {
            return Respond(new SystemCalbrationTimeInfo
            {
                CalbrationTime = new DateTime(2024, 3, 15, 9, 30, 0),
                CalbrationCycleTime = 365,
                IsOutDuePrompt = true
            });
        }

        /// <summary>
        /// 设置时钟的时刻部分
        /// </summary>
        public iResponse SetSystemTime(DateTime time)
        {
            if (isOpen)
            {
                clockOffset = Clock.Date + time.TimeOfDay - DateTime.Now;
            }
            return Respond();
        }

        /// <summary>
        /// 设置时钟的日期部分
        /// </summary>
        public iResponse SetSystemDate(DateTime date)
        {
            if (isOpen)
            {
                clockOffset = date.Date + Clock.TimeOfDay - DateTime.Now;
            }
            return Respond();
        }

        public iResponse SetTaskAddTask(DIInstrument instrument)
        {
            if (isOpen)
            {
                tasks.Add(instrument);
            }
            return Respond();
        }

        /// <summary>
        /// 按条件查询任务数量; 条件 4: 任务的创建方式
        /// </summary>
        public iResponse<int> GetQueryTaskCount(Dictionary<int, string> condition)
        {
            return Respond(Query(condition).Count());
        }

        public iResponse<List<DITTaskHeader>> GetQueryTaskHeader(Dictionary<int, string> condition, int startIndex, ushort count)
        {
            return Respond(Query(condition).Skip(startIndex).Take(count)
                .Select(t => new DITTaskHeader { ID = t.ID, ItemID = t.ID, Name = t.Name }).ToList());
        }

        /// <summary>
        /// 删除任务及其结果
        /// </summary>
        public iResponse ClearTask(string taskId)
        {
            if (isOpen)
            {
                tasks.RemoveAll(t => t.ID.ToString() == taskId);
                results.RemoveAll(r => r.Value.InstrumentID.ToString() == taskId);
            }
            return Respond();
        }

        public iResponse<int> GetTaskResultCount(string taskItemId)
        {
            return Respond(ResultsOf(taskItemId).Count());
        }

        public iResponse<List<DITRsultInfoHeader>> GetTaskResultHeader(string taskItemId, ushort startIndex, ushort count)
        {
            return Respond(ResultsOf(taskItemId).Skip(startIndex).Take(count).Select(r => r.Key).ToList());
        }

        public iResponse<DITResultInfo> GetTaskResult(string resultId)
        {
            return Respond(results.Where(r => r.Key.ID.ToString() == resultId).Select(r => r.Value).FirstOrDefault());
        }

        public iResponse<DIInstrument> GetTaskInstrument(string instrumentId)
        {
            return Respond(tasks.FirstOrDefault(t => t.ID.ToString() == instrumentId));
        }

        /// <summary>
        /// 技术员在校验仪上校验一个已下载的任务并保存结果. 开关: values 为动作值和复位值;
        /// 其他仪表: values 为依次的 (输入值, 输出值).
        /// </summary>
        public static void RecordResult(Guid taskId, ResultType resultType, string technician, DateTime executed,
            double temperature, int temperatureUnitId, params float[] values)
        {
            DIInstrument instrument = tasks.Single(t => t.ID == taskId);
            DITResultData data = new DITResultData();
            if (instrument is DIPressureSwitch)
            {
                data.ContactPointLists = new List<DITResultPointList<DITResultContactPoint>>
                {
                    new DITResultPointList<DITResultContactPoint>
                    {
                        ResultPoints = values.Select((v, i) => new DITResultContactPoint
                        {
                            SwStatus = i % 2 == 0 ? DISwitchStatus.Tripped : DISwitchStatus.Reset,
                            ActionValue = v
                        }).ToList()
                    }
                };
            }
            else
            {
                data.ProcessPointList = new DITResultPointList<DITResultProcessPoint>
                {
                    ResultPoints = Enumerable.Range(0, values.Length / 2).Select(i => new DITResultProcessPoint
                    {
                        InputValue = values[2 * i],
                        OutputValue = values[2 * i + 1]
                    }).ToList()
                };
            }

            results.Add(new KeyValuePair<DITRsultInfoHeader, DITResultInfo>(
                new DITRsultInfoHeader { ID = Guid.NewGuid(), ExecuteDateTime = executed, ResultType = resultType },
                new DITResultInfo
                {
                    InstrumentID = taskId,
                    Operator = technician,
                    Temperature = temperature,
                    TempUnitID = temperatureUnitId,
                    ExecuteDateTime = executed,
                    ResultData = data
                }));
            instrument.ResultCount++;
        }

        private static IEnumerable<DIInstrument> Query(Dictionary<int, string> condition)
        {
            string creationFlag;
            if (!condition.TryGetValue(4, out creationFlag))
            {
                return tasks;
            }
            return tasks.Where(t => ((int)t.CreationFlag).ToString() == creationFlag);
        }

        private static IEnumerable<KeyValuePair<DITRsultInfoHeader, DITResultInfo>> ResultsOf(string taskItemId)
        {
            return results.Where(r => r.Value.InstrumentID.ToString() == taskItemId);
        }

        /// <summary>
        /// 应答: 连接未打开时指令失败
        /// </summary>
        private iResponse<T> Respond<T>(T result)
        {
            return new iResponse<T> { IsCorrect = isOpen, ErrorCode = isOpen ? 0 : 1, Result = isOpen ? result : default(T) };
        }

        private iResponse Respond()
        {
            return new iResponse { IsCorrect = isOpen, ErrorCode = isOpen ? 0 : 1 };
        }

        public override string ToString()
        {
            return "APC2 " + link;
        }
    }
}
