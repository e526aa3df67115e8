// Stand-in for DDRMan.dll, the native DICOMDIR reader that DDRManager.cs imports. Only
// GetImgFileList2; the DICOM reading is handed on to DCMTK. Built to libDDRMan.so, which Mono
// finds for DllImport("DDRMan.dll").
#include <cstring>
#include <string>
#include "dcmtk/dcmdata/dcdicdir.h"
#include "dcmtk/dcmdata/dcdeftag.h"

// The caller's StringBuilder holds 1000 characters for each of 500 paths, plus the terminator.
static const size_t BUFFER_CHARS = 1000 * 500;

static std::string value(DcmDirectoryRecord *record, const DcmTagKey &tag)
{
    OFString text;
    record->findAndGetOFStringArray(tag, text);
    return std::string(text.c_str());
}

// Writes one line an image record: patient ID, patient name, study ID, study instance UID, study
// date, study time, series number, series instance UID, modality, SOP instance UID in file and
// file ID (components joined by "\"), tab-separated; lines are joined by "\n". Returns 0 when the
// DICOMDIR was read, 1 otherwise.
extern "C" unsigned int GetImgFileList2(const char *dirFile, char *pathListString)
{
    pathListString[0] = '\0';
    DcmDicomDir dicomdir(dirFile);
    if (dicomdir.error().bad())
    {
        return 1;
    }
    std::string list;
    DcmDirectoryRecord &root = dicomdir.getRootRecord();
    for (DcmDirectoryRecord *patient = NULL; (patient = root.nextSub(patient)) != NULL; )
    {
        if (patient->getRecordType() != ERT_Patient) continue;
        for (DcmDirectoryRecord *study = NULL; (study = patient->nextSub(study)) != NULL; )
        {
            if (study->getRecordType() != ERT_Study) continue;
            for (DcmDirectoryRecord *series = NULL; (series = study->nextSub(series)) != NULL; )
            {
                if (series->getRecordType() != ERT_Series) continue;
                for (DcmDirectoryRecord *image = NULL; (image = series->nextSub(image)) != NULL; )
                {
                    std::string line = value(patient, DCM_PatientID) + "\t" + value(patient, DCM_PatientName) + "\t"
                        + value(study, DCM_StudyID) + "\t" + value(study, DCM_StudyInstanceUID) + "\t"
                        + value(study, DCM_StudyDate) + "\t" + value(study, DCM_StudyTime) + "\t"
                        + value(series, DCM_SeriesNumber) + "\t" + value(series, DCM_SeriesInstanceUID) + "\t"
                        + value(series, DCM_Modality) + "\t" + value(image, DCM_ReferencedSOPInstanceUIDInFile) + "\t"
                        + value(image, DCM_ReferencedFileID);
                    if (!list.empty()) line = "\n" + line;
                    if (list.size() + line.size() > BUFFER_CHARS) goto full;
                    list += line;
                }
            }
        }
    }
full:
    memcpy(pathListString, list.c_str(), list.size() + 1);
    return 0;
}
