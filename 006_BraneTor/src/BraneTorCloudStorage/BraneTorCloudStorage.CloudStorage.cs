namespace BraneTorCloudStorage {
    
    
}
