/*
 * Repository for UWB records, adding nothing to the generic one.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Uwb.Records;

public interface IUwbRecordRepository : IRepository<UwbRecord, Guid>
{
}
