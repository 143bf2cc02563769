// Stand-in for Selbera.Comm.Devices.HPC, the HPC calibrator, which the product reaches over USB, a serial port or
// Ethernet. Here it is an in-memory calibrator: the constructors open no port or network connection;
// its tasks, results, clock, identity and firmware version live in memory for as long as the process runs.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.HPCTask;

namespace Selbera.Comm.Devices
{
    public class HPC
    {
        private static object syncObject = new object();
        private static List<DIInstrument> tasks = new List<DIInstrument>();
        private static List<DITestResultInfo> results = new List<DITestResultInfo>();

        // 校验仪时钟: 设置的时间和设置的时刻
        private static DateTime clockSetTo = new DateTime(2020, 1, 1);
        private static DateTime clockSetAt = DateTime.Now;

        // 应用程序固件版本
        private static iVersion firmware = new iVersion(1, 0, 1, 28);

        private bool opened;

        public HPC(ushort vid, ushort pid, string usbLocation)
        {
        }

        public HPC(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity)
        {
        }

        public HPC(IPAddress address, int port)
        {
        }

        public bool Open()
        {
            opened = true;
            return true;
        }

        public iResponse Close()
        {
            opened = false;
            return new iResponse { IsCorrect = true };
        }

        public iResponse<string> GetDevType()
        {
            return Answer(() => "HPC810");
        }

        public iResponse<string> GetSerialNumber()
        {
            return Answer(() => "810A21001");
        }

        public iResponse<iVersion> GetiVersion_Application()
        {
            return Answer(() => firmware);
        }

        public iResponse SetSystemTime(DateTime time)
        {
            return Answer(() => SetClock(Now.Date + time.TimeOfDay));
        }

        public iResponse SetSystemDate(DateTime date)
        {
            return Answer(() => SetClock(date.Date + Now.TimeOfDay));
        }

        public iResponse<int> GetQueryTaskCount(DIQueryInstumentConditions condition)
        {
            return Answer(() => Query(condition).Count());
        }

        public iResponse<List<DIInstrumentBriefInfo>> GetQueryTaskBriefInfo(DIQueryInstumentConditions condition, int offset, ushort count)
        {
            return Answer(() => Query(condition).Skip(offset).Take(count)
                .Select(t => new DIInstrumentBriefInfo { InstrumentID = t.Id }).ToList());
        }

        public iResponse DeleteTaskInstruments(List<Guid> instrumentIds)
        {
            return Answer(() =>
            {
                results.RemoveAll(r => instrumentIds.Contains(r.InstrumentId));
                return tasks.RemoveAll(t => instrumentIds.Contains(t.Id)) == instrumentIds.Count;
            });
        }

        public iResponse AddTaskInstrument(DIInstrument instrument)
        {
            return Answer(() =>
            {
                tasks.Add(instrument);
                return true;
            });
        }

        public iResponse<int> GetTaskInstrumentResultCount(Guid instrumentId)
        {
            return Answer(() => results.Count(r => r.InstrumentId == instrumentId));
        }

        public iResponse<List<DITestResultInfoHeader>> GetTaskInstrumentResultHeader(Guid instrumentId, uint offset, ushort count)
        {
            return Answer(() => results.Where(r => r.InstrumentId == instrumentId).Skip((int)offset).Take(count)
                .Select(r => new DITestResultInfoHeader { Id = r.Id, ResultType = r.ResultType, ExecuteDateTime = r.ExecuteDateTime }).ToList());
        }

        public iResponse<DITestResultInfo> GetTaskAResult(Guid resultId)
        {
            return Answer(() => results.FirstOrDefault(r => r.Id == resultId));
        }

        public iResponse<DIInstrument> GetTaskInstrument(Guid instrumentId)
        {
            return Answer(() => tasks.FirstOrDefault(t => t.Id == instrumentId));
        }

        /// <summary>
        /// 技术员在校验仪上完成一次校验(AsFound 或 AsLeft): 记录各点的输入、输出值(开关: 压力和触点状态 1/0),
        /// 操作员、环境温度(°C)和时间(缺省为校验仪时钟). 任务不存在时返回 false.
        /// </summary>
        public static bool RecordResult(Guid instrumentId, TaskResultTypes resultType, float[] inputs, float[] outputs,
            string operatorName, double temperature, DateTime? executeDateTime = null)
        {
            lock (syncObject)
            {
                if (!tasks.Any(t => t.Id == instrumentId))
                {
                    return false;
                }
                results.Add(new DITestResultInfo
                {
                    Id = Guid.NewGuid(),
                    InstrumentId = instrumentId,
                    ResultType = resultType,
                    ExecuteDateTime = executeDateTime ?? Now,
                    Operator = operatorName,
                    CalPoints = inputs,
                    Temperature = temperature,
                    TemperatureUnitId = 1001,
                    ProcessDatas = new[]
                    {
                        new DITestProcessData
                        {
                            InputUpDatas = inputs, OutputUpDatas = outputs,
                            InputDownDatas = new float[0], OutputDownDatas = new float[0],
                            InputDecimals = 3, OutputDecimals = 3
                        }
                    }
                });
                return true;
            }
        }

        private static DateTime Now
        {
            get { return clockSetTo + (DateTime.Now - clockSetAt); }
        }

        private static bool SetClock(DateTime value)
        {
            clockSetTo = value;
            clockSetAt = DateTime.Now;
            return true;
        }

        private static IEnumerable<DIInstrument> Query(DIQueryInstumentConditions condition)
        {
            return tasks.Where(t => !condition.Enable || t.Flags == condition.Flag);
        }

        /// <summary>
        /// 执行一条指令; 连接未打开时应答失败
        /// </summary>
        private iResponse<T> Answer<T>(Func<T> command)
        {
            lock (syncObject)
            {
                if (!opened)
                {
                    return new iResponse<T> { IsCorrect = false, ErrorCode = 1 };
                }
                return new iResponse<T> { IsCorrect = true, Result = command() };
            }
        }
    }
}
